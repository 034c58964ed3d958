/*
 * Request body for binding a member card to a mobile number: lease and cinema ids, operator, card
 * number, mobile, password and a captcha.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    public class BindCardRequest : RequestBase
    {
        public BindCardRequest()
        {
            // The endpoint is fixed at construction. All seven fields are strings and the class
            // does no checks, so empty or null values reach serialization unchanged.
            this.Api = ApiName.YKSE_SOLNOVO_CARD_BINDCARD;
        }

        /// <summary>
        /// 租户编码
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }
        /// <summary>
        /// POSid
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        [JsonProperty(PropertyName = "operator")]
        public string Operator { get; set; }
        /// <summary>
        /// 验证码，如果物理卡有芯片则密码可为空
        /// </summary>
        [JsonProperty(PropertyName = "captcha")]
        public string Captcha { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        [JsonProperty(PropertyName = "mobile")]
        public string Mobile { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }
    }
}
