/*
 * Pairs one seat area type id with its decimal ticket price.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// Listed under GetScheduleInfoResponse.AreaPrices; its areaTypeId key also appears in
    /// GetScheduleAreaSeatsResponse.AreaDetail.
    /// </summary>
    class AreaPriceResponse
    {
        /// <summary>
        /// 座位分区类型编号
        /// </summary>
        [JsonProperty(PropertyName = "areaTypeId")]
        public string AreaTypeId { get; set; }

        /// <summary>
        /// 座位分区票价
        /// </summary>
        [JsonProperty(PropertyName = "areaPrice")]
        public decimal AreaPrice { get; set; }
    }
}
