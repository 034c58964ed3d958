/*
 * Checks an SMS verification code against a mobile number; it holds only those two strings, with
 * no cinema or lease fields.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 核对短信校验码
    /// </summary>
    public class VerifyCaptchaRequest:RequestBase
    {
        public VerifyCaptchaRequest()
        {
            // The ApiName constant has a double underscore before VERIFYMOBILECAPTCHA and must be
            // referenced with exactly that spelling.
            this.Api = ApiName.YKSE_SOLNOVO_CARD__VERIFYMOBILECAPTCHA;
        }


        /// <summary>
        /// 手机号
        /// </summary>
        [JsonProperty("mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// 验证码
        /// </summary>
        [JsonProperty("captcha")]
        public string Captcha { get; set; }
    }
}
