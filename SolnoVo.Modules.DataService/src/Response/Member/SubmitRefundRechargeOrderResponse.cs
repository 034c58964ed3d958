/*
 * Result of a refund request for a recharge order, bound by Newtonsoft.Json. It holds the channel,
 * order and cinema identifiers, the refund order id, a status and a payment code, all as strings.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    public class SubmitRefundRechargeOrderResponse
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
        /// 退货订单id
        /// </summary>
        [JsonProperty("refundId")]
        public string RefundId { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public string OrderStatus { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        [JsonProperty(PropertyName = "payCode")]
        public string PayCode { get; set; }

    }
}
