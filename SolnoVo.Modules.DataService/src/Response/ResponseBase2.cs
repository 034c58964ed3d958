using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response
{
    /// <summary>
    /// Wrapper for endpoints using snake_case keys. ResultCode is a string, so compare it with "0"
    /// as text; it carries no Success flag.
    /// </summary>
    class ResponseBase2<T>
    {
        /// <summary>
        /// 结果编码, 0:成功  非0:失败
        /// </summary>
        [JsonProperty(PropertyName = "result_code")]
        public string ResultCode { get; set; }

        /// <summary>
        /// 结果描述
        /// </summary>
        [JsonProperty(PropertyName = "result_msg")]
        public string ResultMsg { get; set; }

        /// <summary>
        /// 返回结果
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public T Data { get; set; }
    }
}
