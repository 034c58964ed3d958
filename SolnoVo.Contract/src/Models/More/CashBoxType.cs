namespace SolnoVo.Contract.Models.More
{
    /// <summary>
    /// Numbers here do not follow the drawer order: 1 is the second drawer and 2 is the first.
    /// </summary>
    public enum CashBoxType
    {
        /// <summary>
        /// 钱箱挂在打印机上
        /// </summary>
        NoUseCashBox = 0,

        /// <summary>
        /// 使用第二钱箱：卖品钱箱
        /// </summary>
        GoodCashBox = 1,

        /// <summary>
        /// 使用第一钱箱：票务钱箱
        /// </summary>
        TicketCashBox = 2
    }
}
