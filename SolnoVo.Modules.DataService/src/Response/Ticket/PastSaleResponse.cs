using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// 补票响应值
    /// </summary>
    internal class PastSaleResponse
    {
        /// <summary>
        /// 是否需要申请
        /// </summary>
        [JsonProperty(PropertyName = "needApply")]
        public bool IsNeedApply { get; set; }
    }
}
