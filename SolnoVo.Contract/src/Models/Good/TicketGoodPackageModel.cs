namespace SolnoVo.Contract.Models.Good
{
    /// <summary>
    /// Links a promotion to goods: at least MinTicketCount tickets, and GoodsCount units of
    /// GoodsInfo. Both counts are plain ints with no checks here.
    /// </summary>
    public class TicketGoodPackageModel
    {
        /// <summary>
        /// 优惠活动代码
        /// </summary>
        public string PromotionCode { get; set; }

        /// <summary>
        /// 优惠活动标签
        /// </summary>
        public string PromotionTag { get; set; }

        /// <summary>
        /// 所需最低购票数量
        /// </summary>
        public int MinTicketCount { get; set; }

        /// <summary>
        /// 商品数量
        /// </summary>
        public int GoodsCount { get; set; }

        /// <summary>
        /// 订票信息
        /// </summary>
        public string PromotionInfo { get; set; }

        /// <summary>
        /// 商品信息
        /// </summary>
        public GoodsInfoModel GoodsInfo { get; set; }
    }
}
