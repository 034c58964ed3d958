/*
 * A generic envelope bound by Newtonsoft.Json. It holds the status fields, the payload in DataList
 * typed by T, paging details in PageInfo, and a request identifier.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response
{
    class ListResponseBase<T>
    {
        [JsonProperty(PropertyName = "resultCode")]
        public string ResultCode { get; set; }

        [JsonProperty(PropertyName = "resultMsg")]
        public string ResultMsg { get; set; }

        [JsonProperty(PropertyName = "success")]
        public bool Success { get; set; }

        /// <summary>
        /// T must match the whole dataList value, for example a List type when that value is a JSON
        /// array.
        /// </summary>
        [JsonProperty(PropertyName = "dataList")]
        public T DataList { get; set; }

        [JsonProperty(PropertyName = "pageInfo")]
        public PageInfo PageInfo { get; set; }

        /// <summary>
        /// 请求的单号
        /// </summary>
        [JsonProperty(PropertyName = "request_id")]
        public string RequestId { get; set; }
    }
}
