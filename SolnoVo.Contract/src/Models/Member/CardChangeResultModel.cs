namespace SolnoVo.Contract.Models.Member
{
    using SolnoVo.Contract.Models.Pay;
    /// <summary>
    /// 会员更换芯片 or 意外补办返回模型
    /// </summary>
    public class CardChangeResultModel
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
