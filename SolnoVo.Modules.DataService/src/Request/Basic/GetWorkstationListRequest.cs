/*
 * Request body for the workstation list of one cinema, keyed by cinemaLinkId in the serialized
 * JSON.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    /// <summary>
    /// 获取工作站列表请求
    /// </summary>
    class GetWorkstationListRequest : RequestBase
    {
        public GetWorkstationListRequest()
        {
            // Fixed endpoint name for every instance of this request.
            Api = ApiName.YKSE_SOLNOVO_BASEDATA_GETWORKSTATIONLIST;
        }

        /// <summary>
        /// 影院ID
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
    }
}
