/*
 * Holds only a mobile number for the mobile-verify captcha API, which the constructor binds; no
 * tenant or cinema code is sent.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    public class SendVerificationCodeRequest : RequestBase
    {
        public SendVerificationCodeRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_CARD_SENDMOBILEVERIFYCAPTCHA;
        }

        /// <summary>
        /// 手机号
        /// </summary>
        [JsonProperty("mobile")]
        public string Mobile { get; set; }
    }
}
