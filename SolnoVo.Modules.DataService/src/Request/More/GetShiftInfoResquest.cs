/*
 * Request body for a shift's closing status, sent with the lease code and the shift number.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.More
{
    /// <summary>
    /// 获取关账状态
    /// </summary>
    class GetShiftInfoResquest : RequestBase
    {
        public GetShiftInfoResquest()
        {
            // The endpoint is fixed at construction. Both fields are strings, serialized under
            // leaseCode and shiftNo.
            Api = ApiName.YKSE_SOLNOVO_FINANCE_GETSHIFTINFO;
        }

        /// <summary>
        /// 租户id
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        /// <summary>
        /// 关账id
        /// </summary>
        [JsonProperty(PropertyName = "shiftNo")]
        public string ShiftNo { get; set; }
    }
}
