/*
 * Logout request with the login request's fields minus the right code. Each non-null property
 * becomes a form field named by its JsonProperty.
 */
using Newtonsoft.Json;
using SolnoVo.Modules.DataService.Parameter;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    class LogoutRequest : RequestBase
    {
        public LogoutRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_ACL_LOGOUT;
        }

        [JsonProperty(PropertyName = "account")]
        public string Account { get; set; }

        [JsonProperty(PropertyName = "devicePrint")]
        public string DevicePrint { get; set; }

        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }
    }
}
