/*
 * Result of submitting a card change order: channel, order and cinema identifiers, order status
 * and payment code, all kept as strings. SubmitCardOrderResponse and SubmitCardSoldOrderResponse
 * declare the same five fields and JSON keys.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    public class SubmitCardChangeOrderResponse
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
