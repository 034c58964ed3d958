namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// 影票单状态枚举
    /// </summary>
    public enum TicketStatus
    {

        /// <summary>
        /// Same values as GoodsStatus, 1 to 6.
        /// </summary>
        INIT = 1,

        /// <summary>
        /// Ticket issued successfully.
        /// </summary>
        ITEM_SUCCESS = 2,

        /// <summary>
        /// Ticket issue failed.
        /// </summary>
        ITEM_FAILED = 3,

        /// <summary>
        /// 退款中
        /// </summary>
        REFUNDING_PROCESSING = 4,
        /// <summary>
        /// 往日票补录订单审核中
        /// </summary>
        PASTSALE_PROCESSING = 5,
        /// <summary>
        /// 已退款
        /// </summary>
        REFUNDED = 6,

    }
}
