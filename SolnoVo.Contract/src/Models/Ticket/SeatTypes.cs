namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// Members have no explicit values, so each value is its position in the list. Do not reorder
    /// them.
    /// </summary>
    public enum SeatTypes
    {
        N,//5米
        W,//5米
        M,//3米
        B,//0米
        H,//减排
        Z,//震动
        DL,//情侣座左
        DR,//情侣座右
        TL,//三连座左
        TM,//三连座中
        TR,//三连座右
        Vip,//包厢
        RepairSeat,//维修座
        Disabled//残疾座
    }
}
