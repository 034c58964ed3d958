/*
 * Request body asking whether other accounts' POS sessions are online for a shift, sent with the
 * shift number, lease code and device fingerprint.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.More
{
    class ExistOtherAccountPosOnlineRequest : RequestBase
    {
        public ExistOtherAccountPosOnlineRequest()
        {
            // Has the same three fields and keys as ForceLogoutOtherPosAccountRequest, so one set
            // of values can fill both.
            this.Api = ApiName.YKSE_SOLNOVO_FINANCE_EXISTOTHERACCOUNTPOSONLINE;
        }

        /// <summary>
        /// 当前关账Code
        /// </summary>
        [JsonProperty("shiftNo")]
        public string ShiftNo { get; set; }

        /// <summary>
        /// 租户Code
        /// </summary>
        [JsonProperty("leaseCode")]
        public string LeaseCode { get; set; }

        /// <summary>
        /// 设备指纹
        /// </summary>
        [JsonProperty("devicePrint")]
        public string DevicePrint { get; set; }
    }
}
