namespace SolnoVo.Contract.Models.Pay
{
    /// <summary>
    /// Values start at 1, so default(OrderStatus) = 0 is not a defined status.
    /// </summary>
    public enum OrderStatus
    {
        /// <summary>
        /// Initial state before any payment result.
        /// </summary>
        INIT = 1,
        /// <summary>
        /// 成功
        /// </summary>
        ORDER_SUCCESS = 2,
        /// <summary>
        /// 故障
        /// </summary>
        ORDER_FAIL = 3,
        /// <summary>
        /// 撤销中
        /// </summary>
        ORDER_CANCELING = 4,
        /// <summary>
        /// 撤销成功
        /// </summary>
        ORDER_CANCEL = 5,
        /// <summary>
        /// 关闭（支付失败释放库存）
        /// </summary>
        ORDER_CLOSE = 6,
        /// <summary>
        /// 退款中
        /// </summary>
        REFUNDING = 7,
        /// <summary>
        /// 退款成功
        /// </summary>
        REFUND_SUCCESS = 8,
        /// <summary>
        /// 部分退款成功
        /// </summary>
        PARTLY_REFUND_SUCCESS = 9,
        /// <summary>
        /// 退款失败
        /// </summary>
        REFUND_FAIL = 10
    }
}
