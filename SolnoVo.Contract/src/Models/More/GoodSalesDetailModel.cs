namespace SolnoVo.Contract.Models.More
{
    /// <summary>
    /// Sales totals for one goods item.
    /// </summary>
    public class GoodSalesDetailModel
    {
        /// <summary>
        /// 商品编号
        /// </summary>
        public string GoodCode { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string GoodName { get; set; }
        /// <summary>
        /// 销售总数
        /// </summary>
        public int SaleCount { get; set; }
        /// <summary>
        /// 退货总数
        /// </summary>
        public int RefundCount { get; set; }
        /// <summary>
        /// 销售总金额
        /// </summary>
        public decimal SaleAmount { get; set; }
    }
}
