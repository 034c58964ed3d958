using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// 释放座位响应值
    /// </summary>
    internal class ReleaseSeatsResponse
    {
        /// <summary>
        /// 订单锁定ID
        /// </summary>
        [JsonProperty(PropertyName = "lockOrderId")]
        public string LockOrderId { get; set; }

        /// <summary>
        /// 外部订单ID
        /// </summary>
        [JsonProperty(PropertyName = "outLockId")]
        public string OutLockId { get; set; }
    }
}
