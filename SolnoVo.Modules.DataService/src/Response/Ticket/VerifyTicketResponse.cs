using SolnoVo.Modules.DataService.Response.Pay;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// 票码校验响应值
    /// </summary>
    internal class VerifyTicketResponse
    {
        /// <summary>
        /// 校验状态名称
        /// </summary>
        [JsonProperty(PropertyName = "verifyStatusName")]
        public string VerifyStatusName { get; set; }

        /// <summary>
        /// 状态码
        /// </summary>
        [JsonProperty(PropertyName = "verifyStatusCode")]
        public string VerifyStatusCode { get; set; }

        /// <summary>
        /// 订单信息
        /// </summary>
        [JsonProperty(PropertyName = "orderInfo")]
        public GetOrderInfoResponse OrderInfo { get; set; }
    }
}
