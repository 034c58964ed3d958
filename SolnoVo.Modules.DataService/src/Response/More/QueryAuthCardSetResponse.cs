/*
 * Reads the snake_case key need_password into a bool, which is false if absent.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.More
{
    class QueryAuthCardSetResponse
    {
        [JsonProperty(PropertyName = "need_password")]
        public bool NeedPassword { get; set; }
    }
}
