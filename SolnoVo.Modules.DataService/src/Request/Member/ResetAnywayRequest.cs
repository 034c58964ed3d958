/*
 * Carries a password for a card given by card number and mobile, with tenant, cinema and operator
 * account. Unlike ResetCasdPasswordRequest it has no captcha field.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System;

namespace SolnoVo.Modules.DataService.Request.Member
{
    public class ResetAnywayRequest : RequestBase
    {
        public ResetAnywayRequest()
        {
            // Only the API name is set at construction; the password and the other strings are
            // sent as the caller leaves them.
            Api = ApiName.YKSE_SOLNOVO_CARD_RESETANYWAY;
        }

        /// <summary>
        /// 租户编号
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public String LeaseCode { get; set; }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public String CinemaLinkId { get; set; }

        /// <summary>
        /// 操作员账户
        /// </summary>
        [JsonProperty(PropertyName = "operator")]
        public String Operator { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        [JsonProperty(PropertyName = "mobile")]
        public String Mobile { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public String CardNo { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        [JsonProperty(PropertyName = "password")]
        public String Password { get; set; }
    }
}
