/*
 * Card authorization details: the account, whose AccountId binds to loginId, the account's real
 * name, when it was bound, and a numeric status.
 */
using Newtonsoft.Json;
using System;

namespace SolnoVo.Modules.DataService.Response.More
{
    class QueryCardAuthResponse
    {
        /// <summary>
        /// 授权账号
        /// </summary>
        [JsonProperty(PropertyName = "loginId")]
        public string AccountId { get; set; }

        /// <summary>
        /// 授权账号真实姓名
        /// </summary>
        [JsonProperty(PropertyName = "realName")]
        public string RealName { get; set; }

        /// <summary>
        /// 授权账号授权时间
        /// </summary>
        [JsonProperty(PropertyName = "gmtDateTime")]
        public DateTime? BindingDate{ get; set; }

        /// <summary>
        /// 卡授权状态
        /// </summary>
        [JsonProperty(PropertyName = "authStatus")]
        public int AuthStatus { get; set; }
    }
}
