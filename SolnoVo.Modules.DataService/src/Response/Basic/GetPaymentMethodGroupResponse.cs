/*
 * Splits the payment-method reply into four PaymentWay lists keyed by the JSON property names "1"
 * to "4": ticket, goods, card, and mixed ticket-and-goods payment.
 */
using System.Collections.Generic;
using SolnoVo.Modules.DataService.Common;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Basic
{

    /// <summary>
    /// 获取支付方式列表
    /// </summary>
    internal class GetPaymentMethodGroupResponse
    {

        /// <summary>
        /// 票支付方式
        /// </summary>
        [JsonProperty(PropertyName = "1")]
        public List<PaymentWay> TicketPaymentWay { get; set; }

        /// <summary>
        /// 小卖支付方式
        /// </summary>
        [JsonProperty(PropertyName = "2")]
        public List<PaymentWay> GoodPaymentWay { get; set; }

        /// <summary>
        /// 卡支付方式
        /// </summary>
        [JsonProperty(PropertyName = "3")]
        public List<PaymentWay> CardPaymentWay { get; set; }
        
        /// <summary>
        /// 最混合内容支付方式（支持票和小卖混合支付）
        /// </summary>
        [JsonProperty(PropertyName = "4")]
        public List<PaymentWay> MixTicketGoodPaymentWay { get; set; }

        /// <summary>
        /// A key missing from the reply leaves its list null, because the constructor creates none.
        /// For example, a reply with only "1" and "3" fills TicketPaymentWay and CardPaymentWay and
        /// leaves the other two null.
        /// </summary>
        public GetPaymentMethodGroupResponse()
        {
        }
    }
}
