/*
 * Result of submitting a card order. It holds five strings bound by Newtonsoft.Json: channel code,
 * order id, cinema link id, order status and payment code. Its shape matches
 * SubmitCardChangeOrderResponse and SubmitCardSoldOrderResponse.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    public class SubmitCardOrderResponse
    {
        /// <summary>
        /// 渠道代码
        /// </summary>
        [JsonProperty(PropertyName = "channelCode")]
        public string ChannelCode { get; set; }

        /// <summary>
        /// 订单id
        /// </summary>
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

        /// <summary>
        /// 影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        [JsonProperty(PropertyName = "orderStatus")]
        public string OrderStatus { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        [JsonProperty(PropertyName = "payCode")]
        public string PayCode { get; set; }

    }
}
