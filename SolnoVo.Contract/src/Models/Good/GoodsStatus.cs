namespace SolnoVo.Contract.Models.Good
{
    /// <summary>
    /// 卖品单状态枚举
    /// </summary>
    public enum GoodsStatus
    {

        /// <summary>
        /// Values 1 to 6 mirror TicketStatus one for one. Keep the two enums in step.
        /// </summary>
        INIT = 1,

        /// <summary>
        /// Item processed successfully.
        /// </summary>
        ITEM_SUCCESS = 2,

        /// <summary>
        /// Item failed.
        /// </summary>
        ITEM_FAILED = 3,

        /// <summary>
        /// 退款中
        /// </summary>
        REFUNDING_PROCESSING = 4,
        /// <summary>
        /// 往日票补录订单审核中
        /// </summary>
        PASTSALE_PROCESSING=5,
        /// <summary>
        /// 已退款
        /// </summary>
        REFUNDED = 6,
        /// <summary>
        /// 已取货(取货成功后本地标记)
        /// </summary>
        PICKED = 7
    }
}
