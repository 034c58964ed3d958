/*
 * Holds a goods report as deserialized by Newtonsoft.Json. Totals for sales, refund count and
 * refund amount sit at the top, and per-item figures sit in GoodsStatisticList.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.Good
{
    class GetGoodsReportResponse
    {
        [JsonProperty(PropertyName = "sellAndTakeCount")]
        public int SellAndTakeCount { get; set; }

        [JsonProperty(PropertyName = "refundCount")]
        public int RefundCount { get; set; }

        [JsonProperty(PropertyName = "refundAmount")]
        public decimal RefundAmount { get; set; }

        /// <summary>
        /// One GoodsStatistic per item. It stays null if goodsStatisticList is missing from the
        /// JSON.
        /// </summary>
        [JsonProperty(PropertyName = "goodsStatisticList")]
        public List<GoodsStatistic> GoodsStatisticList { get; set; }

        /// <summary>
        /// A per-item row with the same count fields as the outer class, plus the item's code, name
        /// and paid amount.
        /// </summary>
        public class GoodsStatistic
        {
            [JsonProperty(PropertyName = "itemCode")]
            public string ItemCode { get; set; }

            [JsonProperty(PropertyName = "itemName")]
            public string ItemName { get; set; }

            [JsonProperty(PropertyName = "sellAndTakeCount")]
            public int SellAndTakeCount { get; set; }

            [JsonProperty(PropertyName = "refundCount")]
            public int RefundCount { get; set; }

            [JsonProperty(PropertyName = "payAmount")]
            public decimal PayAmount { get; set; }
        }
    }
}
