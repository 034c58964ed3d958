namespace SolnoVo.Modules.DataService.Response.Basic
{
    using Newtonsoft.Json;

    /// <summary>
    /// 退票原因资料下载接口响应实体
    /// </summary>
    internal class GetTicketRefundReasonListResponse
    {
        /// <summary>
        /// 退票原因编码
        /// </summary>
        [JsonProperty(PropertyName = "refundReasonCode")]
        public string RefundReasonCode { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        [JsonProperty(PropertyName = "CreateUser")]
        public string CreateUser { get; set; }
    }
}
