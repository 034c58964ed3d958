/*
 * Holds what the login call returns: the device token, the tid and its lifetime, the session
 * lifetime, the signed-in account and its cinema, and the list of rights granted to the user.
 * Newtonsoft.Json fills it from the keys in each JsonProperty attribute.
 */
namespace SolnoVo.Modules.DataService.Response.Basic
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// Two property names differ from their keys: Token reads deviceToken and ShortName reads
    /// cinemaShortName. SidExpireIn and TidExpireIn are counts of seconds sent as strings, so a
    /// caller must parse them before adding them to a time; for example, "7200" means two hours.
    /// UserRights stays null when the key is absent.
    /// </summary>
    internal class LoginResponse
    {
        /// <summary>
        /// 设备token
        /// </summary>
        [JsonProperty(PropertyName = "deviceToken")]
        public string Token { get; set; }

        /// <summary>
        /// 票云的tid
        /// </summary>
        [JsonProperty(PropertyName = "tid")]
        public string Tid { get; set; }

        /// <summary>
        /// 会话过期时间,单位秒
        /// </summary>
        [JsonProperty(PropertyName = "sidExpireIn")]
        public string SidExpireIn { get; set; }

        /// <summary>
        /// 票云的expireIn,单位秒
        /// </summary>
        [JsonProperty(PropertyName = "tidExpireIn")]
        public string TidExpireIn { get; set; }

        /// <summary>
        /// 账户名
        /// </summary>
        [JsonProperty(PropertyName = "account")]
        public string Account { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        [JsonProperty(PropertyName = "realName")]
        public string RealName { get; set; }

        /// <summary>
        /// 影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 租赁编号
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        /// <summary>
        /// 影院名称
        /// </summary>
        [JsonProperty(PropertyName = "cinemaName")]
        public string CinemaName { get; set; }

        /// <summary>
        /// 影院ID
        /// </summary>
        [JsonProperty(PropertyName = "cinemaId")]
        public string CinemaId { get; set; }

        /// <summary>
        /// 角色权限
        /// </summary>
        [JsonProperty(PropertyName = "userRights")]
        public List<string> UserRights { get; set; }

        /// <summary>
        /// 影院简称
        /// </summary>
        [JsonProperty(PropertyName = "cinemaShortName")]
        public string ShortName { get; set; }
    }
}
