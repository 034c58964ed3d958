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
        TR//空中座跑完整
    }
}
