namespace SolnoVo.Contract.Models.More
{
    /// <summary>
    /// Sales total for one payment method.
    /// </summary>
    public class SalesPaymentDetialModel
    {
        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PaymentName { get; set; }

        /// <summary>
        /// 总金额
        /// </summary>
        public decimal Amount { get; set; }
    }
}
