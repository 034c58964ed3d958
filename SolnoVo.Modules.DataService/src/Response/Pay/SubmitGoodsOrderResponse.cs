/*
 * Holds the reply to a goods order submission: a sale number, a pickup number, a status and a pay
 * code, filled by Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Pay
{
    /// <summary>
    /// Internal to the assembly. Its keys are orderNo and status, not orderId and orderStatus as in
    /// the other order replies, so these shapes cannot share one model.
    /// </summary>
    class SubmitGoodsOrderResponse
    {
        /// <summary>
        /// 商品销售编号
        /// </summary>
        [JsonProperty(PropertyName = "orderNo")]
        public string OrderNo { get; set; }

        /// <summary>
        /// 取货编号
        /// </summary>
        [JsonProperty(PropertyName = "goodsTakeNo")]
        public string GoodsTakeNo { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }

        /// <summary>
        /// POS介质号
        /// </summary>
        [JsonProperty(PropertyName = "payCode")]
        public string PayCode { get; set; }
    }
}
