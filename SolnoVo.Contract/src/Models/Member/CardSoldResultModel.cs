namespace SolnoVo.Contract.Models.Member
{
    using SolnoVo.Contract.Models.Pay;
    /// <summary>
    /// Same fields as CardChangeResultModel but no shared base type, so one cannot be passed where
    /// the other is expected.
    /// </summary>
    public class CardSoldResultModel
    {
        /// <summary>
        /// 渠道编码(交易凭证号)
        /// </summary>
        public string ChannelCode { get; set; }

        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }

        /// <summary>
        /// CinemaLinkId
        /// </summary>
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public OrderStatus OrderStatus { get; set; }

        /// <summary>
        /// 交易流水号
        /// </summary>
        public string PayCode { get; set; }
    }
}
