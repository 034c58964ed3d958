/*
 * Maps the reply to a shift number and that shift's begin time. BeginTime stays a string, so any
 * date parsing is left to the caller.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Basic
{
    /// <summary>
    /// 判断营业日下员工是否有生效班次响应类
    /// </summary>
    internal class CheckEmpHasEffectiveShiftInBusinessDayResponse
    {
        /// <summary>
        /// 班次编号
        /// </summary>
        [JsonProperty(PropertyName = "shiftNo")]
        public string ShiftNo { get; set; }

        /// <summary>
        /// 班次开始日期时间
        /// </summary>
        [JsonProperty(PropertyName = "beginTime")]
        public string BeginTime { get; set; }

        public CheckEmpHasEffectiveShiftInBusinessDayResponse()
        {
        }
    }
}
