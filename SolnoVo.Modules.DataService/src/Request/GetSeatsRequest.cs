/*
 * Carries a cinema LinkId and a hall code for a seat-layout query. The API is fixed in the
 * constructor, so a caller only fills the two properties before the request is serialized with
 * Newtonsoft.Json.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request
{
    /// <summary>
    /// 获取影厅座位
    /// </summary>
    internal class GetSeatsRequest : RequestBase
    {
        public GetSeatsRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_SEAT_GETSEATS;
        }

        /// <summary>
        /// 查询放映影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 查询放映影厅编号
        /// </summary>
        [JsonProperty(PropertyName = "hallCode")]
        public string HallCode { get; set; }
    }
}
