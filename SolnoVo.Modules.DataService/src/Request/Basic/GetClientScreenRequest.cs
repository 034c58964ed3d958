/*
 * Sends a POS code and cinema link; a non-null CinemaLinkId overrides the common cinemaLinkId
 * parameter that HttpHelper.Send adds.
 */
using Newtonsoft.Json;
using SolnoVo.Modules.DataService.Parameter;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    class GetClientScreenRequest : RequestBase
    {
        public GetClientScreenRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_BASEDATA_GETCLIENTSCREEN;
        }

        [JsonProperty(PropertyName = "posCode")]
        public string PosCode { get; set; }

        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
    }
}
