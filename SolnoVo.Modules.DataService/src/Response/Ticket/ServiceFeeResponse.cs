using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// 获取服务费响应值
    /// </summary>
    internal class ServiceFeeResponse
    {
        /// <summary>
        /// 区域类型编号
        /// </summary>
        [JsonProperty(PropertyName = "areaTypeId")]
        public string AreaTypeId { get; set; }

        /// <summary>
        /// 区域服务费
        /// </summary>
        [JsonProperty(PropertyName = "areaServiceFee")]
        public decimal AreaServiceFee { get; set; }
    }
}
