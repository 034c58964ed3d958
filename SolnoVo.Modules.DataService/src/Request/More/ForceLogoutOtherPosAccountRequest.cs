/*
 * Request body that forces other accounts' POS sessions to log out, identified by shift number,
 * lease code and device fingerprint.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.More
{
    class ForceLogoutOtherPosAccountRequest : RequestBase
    {
        public ForceLogoutOtherPosAccountRequest()
        {
            // The endpoint is fixed here. The attributes use the positional JsonProperty form,
            // which sets the same name as PropertyName.
            this.Api = ApiName.YKSE_SOLNOVO_FINANCE_FORCELOGOUTOTHERPOSACCOUNT;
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
