/*
 * Holds the login id from the cinema authorization reply, read from the JSON key "loginId".
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Basic
{
    /// <summary>
    /// 影城授权登录响应类
    /// </summary>
    internal class CardAuthResponse
    {
        [JsonProperty(PropertyName = "loginId")]
        public string LoginId { get; set; }

        public CardAuthResponse()
        {
        }
    }
}
