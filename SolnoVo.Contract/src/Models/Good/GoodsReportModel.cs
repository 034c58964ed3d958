namespace SolnoVo.Contract.Models.Good
{
    using System.Collections.Generic;

    /// <summary>
    /// 销售统计
    /// </summary>
    public class GoodsReportModel
    {
        /// <summary>
        /// 总售卖数量
        /// </summary>
        public int SellAndTakeCount { get; set; }
        /// <summary>
        /// 总退货数量
        /// </summary>
        public int RefundCount { get; set; }
        /// <summary>
        /// 总退款金额
        /// </summary>
        public decimal RefundAmount { get; set; }
        /// <summary>
        /// 销售商品列表
        /// </summary>
        public List<GoodsStatistic> GoodsStatisticList { get; set; }

        /// <summary>
        /// One row per item. Its counts and amount are set independently of the totals on the outer
        /// class. Nothing here sums the list, so the totals can differ from the rows if they are
        /// filled separately.
        /// </summary>
        public class GoodsStatistic
        {
            /// <summary>
            /// 商品编码
            /// </summary>
            public string ItemCode { get; set; }
            /// <summary>
            /// 商品名字
            /// </summary>
            public string ItemName { get; set; }
            /// <summary>
            /// 售卖数量
            /// </summary>
            public int SellAndTakeCount { get; set; }
            /// <summary>
            /// 退货数量
            /// </summary>
            public int RefundCount { get; set; }
            /// <summary>
            /// 商品金额
            /// </summary>
            public decimal PayAmount { get; set; }
        }
    }
}
