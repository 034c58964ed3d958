/*
 * Maps one print setting: the cinema, business type, print type, print flag and how many copies to
 * print, each under its JSON name.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Basic
{
    /// <summary>
    /// 查询YKS配置的打印业务类型信息响应类
    /// </summary>
    internal class QueryPrintSetResponse
    {
        /// <summary>
        /// 影城编码
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 业务大类型
        /// </summary>
        [JsonProperty(PropertyName = "bizBigType")]
        public string BizBigType { get; set; }

        /// <summary>
        /// 业务打印类型
        /// </summary>
        [JsonProperty(PropertyName = "bizPrintType")]
        public string BizPrintType { get; set; }

        /// <summary>
        /// 打印标记
        /// </summary>
        [JsonProperty(PropertyName = "printFlag")]
        public string PrintFlag { get; set; }

        /// <summary>
        /// 打印张数
        /// </summary>
        [JsonProperty(PropertyName = "printCount")]
        public int PrintCount { get; set; }

        /// <summary>
        /// PrintCount is the only number: a reply without "printCount" leaves it 0, while the
        /// string fields stay null.
        /// </summary>
        public QueryPrintSetResponse()
        {
        }
    }
}
