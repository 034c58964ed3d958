/*
 * One ticket-and-goods promotion package from a reply, with the nested goods info read as
 * GetGoodsListResponse. MinTicketCount and GoodsCount are ints, so a missing field reads as 0.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Good
{
    class TicketGoodPackageResponse
    {
        [JsonProperty(PropertyName = "promotionCode")]
        public string PromotionCode { get; set; }

        [JsonProperty(PropertyName = "promotionTag")]
        public string PromotionTag { get; set; }

        [JsonProperty(PropertyName = "minTicketCount")]
        public int MinTicketCount { get; set; }

        [JsonProperty(PropertyName = "goodsCount")]
        public int GoodsCount { get; set; }

        [JsonProperty(PropertyName = "promotionInfo")]
        public string PromotionInfo { get; set; }

        [JsonProperty(PropertyName = "goodsInfo")]
        public GetGoodsListResponse GoodsInfo { get; set; }
    }
}
