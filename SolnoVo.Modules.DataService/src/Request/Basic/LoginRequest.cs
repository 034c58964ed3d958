/*
 * Login request body: the constructor binds the login endpoint, and the caller supplies the
 * account, password, a type string, device fingerprint, cinema id, mobile country code and push
 * token. Newtonsoft.Json maps each property to its camelCase key. The password is held as the
 * plain string the caller assigns, with no transformation in this class.
 */
using System;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    /// <summary>
    /// 登录请求
    /// </summary>
    class LoginRequest : RequestBase
    {
        public LoginRequest()
        {
            // Set first, so the login endpoint is in place before any initializer fills the
            // credentials.
            Api = ApiName.YKSE_SOLNOVO_ACL_LOGIN;
        }

        /// <summary>
        /// 账号名
        /// </summary>
        [JsonProperty(PropertyName = "account")]
        public string Account { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }
        /// <summary>
        /// 设备指纹
        /// </summary>
        [JsonProperty(PropertyName = "devicePrint")]
        public string DevicePrint { get; set; }
        /// <summary>
        /// 影院id 
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 手机国家代码
        /// </summary>
        [JsonProperty(PropertyName = "mobileCountryCode")]
        public string MobileCountryCode { get; set; }
        /// <summary>
        /// 设备推送Token
        /// </summary>
        [JsonProperty(PropertyName = "deviceToken")]
        public string DeviceToken { get; set; }
    }
}
