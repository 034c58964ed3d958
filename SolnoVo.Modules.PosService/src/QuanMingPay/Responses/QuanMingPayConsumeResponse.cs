namespace SolnoVo.Modules.PosService.QuanMingPay.Responses
{
    /// <summary>
    /// 全民付消费响应
    /// </summary>
    public abstract class QuanMingPayConsumeResponse : QuanMingPayResponse
    {
        /// <summary>
        /// 支付方式
        /// </summary>
        public abstract PaymentKinds PaymentKind { get; }
    }
}
