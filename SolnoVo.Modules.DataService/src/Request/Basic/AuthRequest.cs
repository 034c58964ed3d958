/*
 * Login request: the constructor sets the gateway method. HttpHelper sends each non-null property
 * as a form field under its JsonProperty name, so Account becomes account.
 */
using Newtonsoft.Json;
using SolnoVo.Modules.DataService.Parameter;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    class AuthRequest : RequestBase
    {
        public AuthRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_ACL_AUTH;
        }

        [JsonProperty(PropertyName = "account")]
        public string Account { get; set; }

        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }

        [JsonProperty(PropertyName = "devicePrint")]
        public string DevicePrint { get; set; }

        /// <summary>
        /// Type is sent as text, and leaving it null drops it from the form.
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        [JsonProperty(PropertyName = "rightCode")]
        public string RightCode { get; set; }
    }
}
