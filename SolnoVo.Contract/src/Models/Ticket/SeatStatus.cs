namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// 座位状态枚举
    /// </summary>
    public enum SeatStatus
    {
        /// <summary>
        /// 未售状态
        /// </summary>
        Normal = 0,
        /// <summary>
        /// 已售状态
        /// </summary>
        Sold,
        /// <summary>
        /// 锁座
        /// </summary>
        Lock,
        /// <summary>
        /// 坏座
        /// </summary>
        Damaged,
        /// <summary>
        /// 选中
        /// </summary>
        Selected,
        /// <summary>
        /// 预订
        /// </summary>
        Reserved,
        /// <summary>
        /// 渠道已售
        /// </summary>
        SoldOtherChannel,
        /// <summary>
        ///  已售
        /// </summary>
        SoldOther,
        /// <summary>
        /// 渠道在售
        /// </summary>
        OrderOtherChannel,
        /// <summary>
        /// 预约
        /// </summary>
        PosBooking
    }
}
