using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response
{
    /// <summary>
    /// 错误响应
    /// </summary>
    public class ErrorResponse 
    {
        /// <summary>
        /// 错误响应
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        [JsonProperty(PropertyName = "msg")]
        public string Msg { get; set; }

        /// <summary>
        /// 子错误响应
        /// </summary>
        [JsonProperty(PropertyName = "sub_code")]
        public string SubCode { get; set; }

        /// <summary>
        /// 子错误信息
        /// </summary>
        [JsonProperty(PropertyName = "sub_msg")]
        public string SubMsg { get; set; }

        /// <summary>
        /// 请求ID
        /// </summary>
        [JsonProperty(PropertyName = "request_id")]
        public string RequestId { get; set; }

    }
}
