/*
 * Uses snake_case field names, lease_code and debt_pay_flag, unlike the camelCase names of the
 * other requests.
 */
using Newtonsoft.Json;
using SolnoVo.Modules.DataService.Parameter;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    class GetArrearsListRequest : RequestBase
    {
        public GetArrearsListRequest()
        {
            Api = ApiName.TAOBAO_SOLNOVO_LARKPORTAL_GETDATAFLOWBYLEASECODE;
        }

        [JsonProperty(PropertyName = "lease_code")]
        public string LeaseCode { get; set; }

        [JsonProperty(PropertyName = "debt_pay_flag")]
        public string DebtPayFlag { get; set; }
    }
}
