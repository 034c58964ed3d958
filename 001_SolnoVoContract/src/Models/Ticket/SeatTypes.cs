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
        DL,//空中座固定左
        DR,//空中座固定右
        TL,//空中座跑漂
        TM,//空中座左右范围在3
        TR,//空中座跑完整
        Vip,//包厢
        RepairSeat,//维修座
        Disabled,//残疾座
        LoveTrioLeft,//三连座左
        LoveTrioRight,//三连座右
        LoveTrioMiddle,//三连座中
        LoveDouleLeft,//情侣座左
        LoveDouleRight//情侣座右
    }
}
