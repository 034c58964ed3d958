/*
 * Request body listing the halls of one cinema, identified by CinemaLinkId, with the endpoint
 * fixed at construction.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    /// <summary>
    /// 获取影厅列表请求
    /// </summary>
    class GetHallsRequest : RequestBase
    {
        public GetHallsRequest()
        {
            // The hall-list endpoint name, stored in the inherited Api member.
            Api = ApiName.YKSE_SOLNOVO_HALL_GETHALLS;
        }

        /// <summary>
        /// 影院ID
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
    }
}
