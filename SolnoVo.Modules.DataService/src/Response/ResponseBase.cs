using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response
{
    /// <summary>
    /// Standard reply wrapper using camelCase keys. ResultCode is text, "0000" on success; Success
    /// is a separate bool and is false when missing. Data may be null on failure.
    /// </summary>
    class ResponseBase<T>
    {
        /// <summary>
        /// 结果编码, 0000:操作成功 其他：操作失败
        /// </summary>
        [JsonProperty(PropertyName = "resultCode")]
        public string ResultCode { get; set; }

        /// <summary>
        /// 结果描述
        /// </summary>
        [JsonProperty(PropertyName = "resultMsg")]
        public string ResultMsg { get; set; }

        /// <summary>
        /// 请求执行结果
        /// </summary>
        [JsonProperty(PropertyName = "success")]
        public bool Success { get; set; }

        /// <summary>
        /// 返回结果
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public T Data { get; set; }
    }
}
