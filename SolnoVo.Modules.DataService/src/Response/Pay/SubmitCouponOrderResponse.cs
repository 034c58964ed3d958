/*
 * Holds the reply to a coupon order submission: an order ID, a status and a pay code.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Pay
{
    /// <summary>
    /// OrderNo reads the key orderId and Status reads orderStatus. Status is a string, so compare
    /// it with "0" and "1".
    /// </summary>
    public class SubmitCouponOrderResponse
    {
        /// <summary>
        /// 销售编号
        /// </summary>
        [JsonProperty("orderId")]
        public string OrderNo { get; set; }

        /// <summary>
        /// 订单状态0-正常状态  1-订单已失效
        /// </summary>
        [JsonProperty("orderStatus")]
        public string Status { get; set; }

        /// <summary>
        /// POS介质号
        /// </summary>
        [JsonProperty("payCode")]
        public string PayCode { get; set; }
    }
}
