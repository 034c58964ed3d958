/*
 * Maps each reply item to a code and a name, both strings, under the JSON keys "code" and "name".
 * The class adds no parsing or checks.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Basic
{
    /// <summary>
    /// 查询券类型响应类
    /// </summary>
    internal class GetArrearsListResponse
    {
        /// <summary>
        /// 商家自定义券类型编码
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        /// <summary>
        /// 券类型名称，1008-1300为参赛影片邀请券使用，不全
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        public GetArrearsListResponse()
        {
        }
    }
}
