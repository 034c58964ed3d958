/*
 * Request body for a user changing their own password: the account plus the new and original
 * passwords, serialized as account, newPassword and originPassword.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    /// <summary>
    /// 修改个人密码
    /// </summary>
    class ModifySelfPasswordRequest : RequestBase
    {
        public ModifySelfPasswordRequest()
        {
            // The endpoint is fixed at construction. The class itself does not validate any of its
            // three fields.
            Api = ApiName.YKSE_SOLNOVO_ACL_MODIFYSELFPWD;
        }

        /// <summary>
        /// 账号
        /// </summary>
        [JsonProperty(PropertyName = "account")]
        public string Account { get; set; }

        /// <summary>
        /// 新密码
        /// </summary>
        [JsonProperty(PropertyName = "newPassword")]
        public string NewPassword { get; set; }

        /// <summary>
        /// 原密码
        /// </summary>
        [JsonProperty(PropertyName = "originPassword")]
        public string OriginPassword { get; set; }
    }
}
