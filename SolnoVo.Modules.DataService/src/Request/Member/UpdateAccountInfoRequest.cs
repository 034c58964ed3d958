/*
 * Sends changed member account details for one card. The outer object names the cinema, the card
 * and the access token. The nested AccountNode holds the mobile, name, ID card number and
 * birthday, which are written under the "account" key. Being internal, the class can only be used
 * inside this assembly.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 修改会员账户信息请求体
    /// </summary>
    internal class UpdateAccountInfoRequest : RequestBase
    {
        /// <summary>
        /// Only Api is set here. AccountInfo is left null, so a caller must assign a new
        /// AccountNode before setting Mobile or the other fields through it; otherwise that access
        /// throws NullReferenceException.
        /// </summary>
        public UpdateAccountInfoRequest()
        {
            this.Api = ApiName.YKSE_SOLNOVO_CARD_UPDATEACCOUNTINFO;
        }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }

        /// <summary>
        /// 账户信息
        /// </summary>
        [JsonProperty(PropertyName = "account")]
        public AccountNode AccountInfo { get; set; }

        /// <summary>
        /// 令牌
        /// </summary>
        [JsonProperty(PropertyName = "accessTokener")]
        public string AccessTokener { get; set; }

        /// <summary>
        /// 账户节点
        /// </summary>
        public class AccountNode
        {
            /// <summary>
            /// 手机号码
            /// </summary>
            [JsonProperty(PropertyName = "mobile")]
            public string Mobile { get; set; }
            /// <summary>
            /// 姓名
            /// </summary>
            [JsonProperty(PropertyName = "userName")]
            public string UserName { get; set; }

            /// <summary>
            /// 身份证
            /// </summary>
            [JsonProperty(PropertyName = "idCardNo")]
            public string IdCardNo { get; set; }

            /// <summary>
            /// 生日
            /// </summary>
            [JsonProperty(PropertyName = "birthday")]
            public string Birthday { get; set; }

        }
    }
}
