/*
 * Request body for the film dimension list of one cinema; the caller fills only CinemaLinkId.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    /// <summary>
    /// 获取影片维度请求
    /// </summary>
    class GetFilmDimensionalListRequest : RequestBase
    {
        public GetFilmDimensionalListRequest()
        {
            // Set before any object initializer runs, so the endpoint is in place even when the
            // caller fills only the id.
            Api = ApiName.YKSE_SOLNOVO_BASEDATA_GETFILMDIMENSIONALLIST;
        }

        /// <summary>
        /// 影院ID
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
    }
}
