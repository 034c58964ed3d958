/*
 * Request body for fetching one cinema's POS information, sent with only the cinema id under the
 * JSON key cinemaLinkId.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    /// <summary>
    /// 获取影院POS信息请求
    /// </summary>
    class GetCinemaPosInfoRequest : RequestBase
    {
        public GetCinemaPosInfoRequest()
        {
            // Fixed here, so every instance targets the same endpoint without the caller choosing
            // it.
            Api = ApiName.YKSE_SOLNOVO_CHANNEL_GETCINEMAPOSINFO;
        }

        /// <summary>
        /// 影院ID
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
    }
}
