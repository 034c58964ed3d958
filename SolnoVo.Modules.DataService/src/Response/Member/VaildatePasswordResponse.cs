/*
 * Carries the cardAccessToken string returned when a card password is validated.
 */
using SolnoVo.Modules.DataService.Common;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    public class VaildatePasswordResponse
    {
        /// <summary>
        /// 卡访问密钥
        /// </summary>
        [JsonProperty(PropertyName = "cardAccessToken")]
        public string CardAccessToken { get; set; }
    }
}
