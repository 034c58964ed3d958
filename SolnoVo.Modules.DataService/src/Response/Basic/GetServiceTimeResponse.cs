/*
 * Reads the server's current time from the JSON key "time" into a DateTime. How the text is parsed
 * depends on the deserializer settings in use.
 */
using System;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Basic
{
    /// <summary>
    /// 获取服务器时间响应类
    /// </summary>
    internal class GetServiceTimeResponse
    {
        /// <summary>
        /// 当前系统时间
        /// </summary>
        [JsonProperty(PropertyName = "time")]
        public DateTime Time { get; set; }

        public GetServiceTimeResponse()
        {
        }
    }
}
