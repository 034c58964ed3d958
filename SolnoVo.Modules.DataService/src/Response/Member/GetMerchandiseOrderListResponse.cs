/*
 * One redemption record as read from the service: the order, the item name, the cinema, the
 * creation time and the prices paid.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    /// <summary>
    /// 兑换记录
    /// </summary>
    class GetMerchandiseOrderListResponse
    {
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

        [JsonProperty(PropertyName = "merchandiseName")]
        public string MerchandiseName { get; set; }

        /// <summary>
        /// CreateTime stays a raw string; no date parsing happens here.
        /// </summary>
        [JsonProperty(PropertyName = "createTime")]
        public string CreateTime { get; set; }

        [JsonProperty(PropertyName = "cinemaName")]
        public string CinemaName { get; set; }

        /// <summary>
        /// Reuses GetMerchandListResponse.PriceInfo, so both replies share one price shape.
        /// </summary>
        [JsonProperty(PropertyName = "prices")]
        public List<GetMerchandListResponse.PriceInfo> Prices { get; set; }
    }
}
