/*
 * Request body for one card preset's details. The constructor fixes Api to a constant from
 * ApiName, and Newtonsoft.Json serializes the three properties under their camel-case keys.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    public class GetCardPresetDetailRequest : RequestBase
    {
        public GetCardPresetDetailRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_CARD_GETCARDPRESET;
        }

        /// <summary>
        /// 影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        [JsonProperty(PropertyName = "presetId")]
        public long PresetId { get; set; }
    }
}
