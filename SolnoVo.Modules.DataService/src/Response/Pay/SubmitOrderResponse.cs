/*
 * Holds the reply to an order submission, with separate ticket and goods order IDs, a status,
 * print codes, a pay code and a pickup code.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.Pay
{
    /// <summary>
    /// Internal to the assembly. OrderId and GoodOrderId come from separate keys, and either one is
    /// null when its key is absent. PrintCodes stays null, not empty, when missing, so callers
    /// check it before iterating.
    /// </summary>
    class SubmitOrderResponse
    {
        /// <summary>
        /// 销售编号
        /// </summary>
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

        /// <summary>
        /// 商品销售编号
        /// </summary>
        [JsonProperty(PropertyName = "goodOrderId")]
        public string GoodOrderId { get; set; }

        /// <summary>
        /// 正常、已取消等
        /// </summary>
        [JsonProperty(PropertyName = "orderStatus")]
        public string OrderStatus { get; set; }

        /// <summary>
        /// 打印码
        /// </summary>
        [JsonProperty(PropertyName = "printCodes")]
        public List<string> PrintCodes { get; set; }

        /// <summary>
        /// POS介质号，目前只有现金订单展示
        /// </summary>
        [JsonProperty(PropertyName = "payCode")]
        public string PayCode { get; set; }

        /// <summary>
        /// 龙猫超卖点取票码
        /// </summary>
        [JsonProperty(PropertyName = "pickupCode")]
        public string PickupCode { get; set; }
    }
}
