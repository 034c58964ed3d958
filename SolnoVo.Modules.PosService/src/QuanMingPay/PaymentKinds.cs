namespace SolnoVo.Modules.PosService.QuanMingPay
{
    /// <summary>
    /// 全民付支付方式
    /// </summary>
    public enum PaymentKinds : byte
    {
        /// <summary>
        /// 未知
        /// </summary>
        Unknown = 0x00,
        /// <summary>
        /// 微信
        /// </summary>
        WeiXin,
        /// <summary>
        /// 支付宝
        /// </summary>
        Alipay,
        /// <summary>
        /// 银联
        /// </summary>
        Unionpay,
        /// <summary>
        /// 银行卡
        /// </summary>
        BankCard
    }
}
