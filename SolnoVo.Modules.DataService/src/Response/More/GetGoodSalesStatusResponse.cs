/*
 * Goods sales summary as read from the service: totals of sale and refund counts and an amount,
 * plus GoodsCountRpt rows that each name a goods item with its own counts and paid amount.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.More
{
    class GetGoodSalesStatusResponse
    {
        [JsonProperty(PropertyName = "saleCount")]
        public int SaleCount { get; set; }

        [JsonProperty(PropertyName = "refundCount")]
        public int RefundCount { get; set; }

        /// <summary>
        /// Amounts are longs, unlike the decimal amounts of the order reply; omitted fields read as
        /// 0.
        /// </summary>
        [JsonProperty(PropertyName = "amount")]
        public long Amount { get; set; }

        [JsonProperty(PropertyName = "goodsCountRptRsps")]
        public List<GoodsCountRpt> GoodsCountRptRsps { get; set; }

        public class GoodsCountRpt
        {
            [JsonProperty(PropertyName = "goodsCode")]
            public string GoodsCode { get; set; }
            [JsonProperty(PropertyName = "goodsName")]
            public string GoodsName { get; set; }
            [JsonProperty(PropertyName = "saleCount")]
            public int SaleCount { get; set; }
            [JsonProperty(PropertyName = "refundCount")]
            public int RefundCount { get; set; }
            [JsonProperty(PropertyName = "payAmount")]
            public long PayAmount { get; set; }
        }
    }
}
