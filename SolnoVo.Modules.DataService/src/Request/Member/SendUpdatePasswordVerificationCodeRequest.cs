/*
 * Asks for a verification code for a password change, sending only the mobile number. Here the key
 * is passed to JsonProperty positionally rather than through PropertyName.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    public class SendUpdatePasswordVerificationCodeRequest : RequestBase
    {
        public SendUpdatePasswordVerificationCodeRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_CARD_SENDUPDATEPWDCAPTCHA;
        }

        /// <summary>
        /// 手机号
        /// </summary>
        [JsonProperty("mobile")]
        public string Mobile { get; set; }
    }
}
