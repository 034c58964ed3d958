/*
 * Api is ignored by JSON serialization, so it travels only as the gateway method field.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request
{
    /// <summary>
    /// 请求基类：Api 为网关方法名，不进入业务参数
    /// </summary>
    public class RequestBase
    {
        [JsonIgnore]
        public string Api { get; set; }
    }
}
