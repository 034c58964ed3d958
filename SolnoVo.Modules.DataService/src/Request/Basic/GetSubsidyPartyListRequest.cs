/*
 * Request body for the subsidy party list of a cinema: one string property, mapped to the JSON key
 * cinemaLinkId.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    /// <summary>
    /// 获取赞助商列表请求
    /// </summary>
    class GetSubsidyPartyListRequest : RequestBase
    {
        public GetSubsidyPartyListRequest()
        {
            // The endpoint is set in the constructor, so callers only need to fill the cinema id.
            Api = ApiName.YKSE_SOLNOVO_BASEDATA_GETSUBSIDYPARTYLIST;
        }

        /// <summary>
        /// 影院ID
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
    }
}
