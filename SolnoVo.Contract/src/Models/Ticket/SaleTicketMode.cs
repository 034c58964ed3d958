namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// 售票模式枚举
    /// </summary>
    public enum SaleTicketMode
    {
        /// <summary>
        /// 影票售卖模式：进入售票主界面选场次、选座位
        /// </summary>
        Sale = 0,
        /// <summary>
        /// 影票预订模式：预订方式是识读二维码或条码区出票
        /// </summary>
        Reserved = 1,

        /// <summary>
        /// 预约票
        /// </summary>
        Booking =2,

        /// <summary>
        /// 未处于售票模式（离开影票页）
        /// </summary>
        None = -1,
        NoCouponPay = 3
    }
}
