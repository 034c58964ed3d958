namespace SolnoVo.Contract.Models.Basic
{
    /// <summary>
    /// Members have no explicit values, so they number from 0 in the order listed. Inserting a
    /// member renumbers every later one.
    /// </summary>
    public enum PrintBillType
    {
		/// <summary>
		/// 出票
		/// </summary>
        Ticket,
		/// <summary>
		/// 退票
		/// </summary>
        RefundTicket,
		/// <summary>
		/// 卖品
		/// </summary>
        Good,
		/// <summary>
		/// 取卖品
		/// </summary>
        PickGood,
		/// <summary>
		/// 退卖品
		/// </summary>
        RefundGood,
		/// <summary>
		/// 充值卡
		/// </summary>
        Card,
		/// <summary>
		/// 开会员卡
		/// </summary>
        OpenCard,
		/// <summary>
		/// 退会员卡
		/// </summary>
        RefundCard,
		/// <summary>
		/// 会员卡充值
		/// </summary>
        ChargeCard,
		/// <summary>
		/// 微信支付（代打印）
		/// </summary>
        WeiXinPay,
		/// <summary>
		/// 支付宝支付（代打印）
		/// </summary>
        AliPay
    }
}
