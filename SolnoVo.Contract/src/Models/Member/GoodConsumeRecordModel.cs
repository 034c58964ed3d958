namespace SolnoVo.Contract.Models.Member
{
    /// <summary>
    /// 商品消费
    /// </summary>
    public class GoodConsumeRecordModel
    {
        /// <summary>
        /// 交易时间
        /// </summary>
        public string TradeTime { get; set; }
        /// <summary>
        /// 卖品分布影城
        /// </summary>
        public string Cinema { get; set; }
        /// <summary>
        /// 商品金额
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// 是否已退,0:未退款； 1：已退款
        /// </summary>
        public int Resund { get; set; }
    }
}
