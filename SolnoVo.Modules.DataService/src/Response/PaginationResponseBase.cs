/*
 * Declares a generic paged envelope and its PageInfo: status fields, a payload typed by T, and
 * paging counts, all bound by Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response
{
    /// <summary>
    /// Has the same fields as ListResponseBase except request_id.
    /// </summary>
    class PaginationResponseBase<T>
    {
        [JsonProperty(PropertyName = "resultCode")]
        public string ResultCode { get; set; }

        [JsonProperty(PropertyName = "resultMsg")]
        public string ResultMsg { get; set; }

        [JsonProperty(PropertyName = "success")]
        public bool Success { get; set; }

        [JsonProperty(PropertyName = "dataList")]
        public T DataList { get; set; }

        [JsonProperty(PropertyName = "pageInfo")]
        public PageInfo PageInfo { get; set; }
    }

    /// <summary>
    /// Public, unlike the envelope, and also used by ListResponseBase. Each count defaults to 0
    /// when missing.
    /// </summary>
    public class PageInfo
    {
        [JsonProperty(PropertyName = "curPage")]
        public int CurPage { get; set; }

        [JsonProperty(PropertyName = "itemsPerPage")]
        public int ItemsPerPage { get; set; }

        [JsonProperty(PropertyName = "totalPage")]
        public int TotalPage { get; set; }

        [JsonProperty(PropertyName = "items")]
        public int Items { get; set; }
    }
}
