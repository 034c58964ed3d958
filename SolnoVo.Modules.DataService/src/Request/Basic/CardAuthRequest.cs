/*
 * Authorization request that carries a card chip in place of the login request's account, password
 * and type. Each non-null property goes out under its JSON name.
 */
using Newtonsoft.Json;
using SolnoVo.Modules.DataService.Parameter;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    class CardAuthRequest : RequestBase
    {
        public CardAuthRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_ACL_BINDCARDAUTH;
        }

        [JsonProperty(PropertyName = "devicePrint")]
        public string DevicePrint { get; set; }

        [JsonProperty(PropertyName = "cardChip")]
        public string CardChip { get; set; }

        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        [JsonProperty(PropertyName = "rightCode")]
        public string RightCode { get; set; }
    }
}
