/*
 * Sales summary read from the service: ticket and goods income and refunds, sale and refund
 * counts, and PayMethodAmount rows giving the amount taken by each named payment method.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.More
{
    class GetSalesStatusResponse
    {
        /// <summary>
        /// Income and refund totals are longs while counts are ints; omitted fields read as 0.
        /// </summary>
        [JsonProperty(PropertyName = "ticketIncome")]
        public long TicketIncome { get; set; }

        [JsonProperty(PropertyName = "saleCount")]
        public int SaleCount { get; set; }

        [JsonProperty(PropertyName = "refundCount")]
        public int RefundCount { get; set; }

        [JsonProperty(PropertyName = "ticketRefund")]
        public long TicketRefund { get; set; }

        [JsonProperty(PropertyName = "goodsIncome")]
        public long GoodsIncome { get; set; }

        [JsonProperty(PropertyName = "goodsRefund")]
        public long GoodsRefund { get; set; }

        [JsonProperty(PropertyName = "payMethodAmountRsps")]
        public List<PayMethodAmount> PayMethodAmountRsps { get; set; }

        /// <summary>
        /// Pairs a payment method's display name with its amount; no method code is carried.
        /// </summary>
        public class PayMethodAmount
        {
            [JsonProperty(PropertyName = "paymentMethodName")]
            public string PaymentMethodName { get; set; }
            [JsonProperty(PropertyName = "payAmount")]
            public long PayAmount { get; set; }
        }
    }
}
