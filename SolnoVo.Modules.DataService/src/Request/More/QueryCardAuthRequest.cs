/*
 * Searches the card administrator accounts of a cinema, filtered by login, real name and account
 * status, all held as strings.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.More
{
    /// <summary>
    /// 查询卡管理员账号信息请求体
    /// </summary>
    internal class QueryCardAuthRequest:RequestBase
    {
        /// <summary>
        /// The C# property Account is serialized under "loginId", so JSON built or read by hand
        /// must use that key rather than the property name.
        /// </summary>
        public QueryCardAuthRequest()
        {
            this.Api = ApiName.YKSE_SOLNOVO_ACL_QUERYCARDAUTHLIST;
        }

        /// <summary>
        /// 登录账户
        /// </summary>
        [JsonProperty(PropertyName = "loginId")]
        public string Account { get; set; }

        /// <summary>
        /// 真实姓名
        /// </summary>
        [JsonProperty(PropertyName = "realName")]
        public string RealName { get; set; }

        /// <summary>
        /// 账户状态
        /// </summary>
        [JsonProperty(PropertyName = "authStatus")]
        public string AuthStatus { get; set; }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
    }
}
