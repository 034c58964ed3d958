/*
 * Asks whether an employee has an effective shift in the business day. The constructor fixes the
 * gateway method, and the properties become form fields.
 */
using Newtonsoft.Json;
using SolnoVo.Modules.DataService.Parameter;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    class CheckEmpHasEffectiveShiftInBusinessDayRequest : RequestBase
    {
        public CheckEmpHasEffectiveShiftInBusinessDayRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_FINANCE_CHECKEMPHASEFFECTIVESHIFTINBUSINESSDAY;
        }

        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        [JsonProperty(PropertyName = "loginId")]
        public string LoginId { get; set; }

        /// <summary>
        /// A bool is never null, so this field is always sent, as "true" or "false".
        /// </summary>
        [JsonProperty(PropertyName = "hasAllowCreateShiftRight")]
        public bool HasAllowCreateShiftRight { get; set; }

        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
    }
}
