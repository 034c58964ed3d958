/*
 * Holds the preset identifier returned by the service and two cinema counts. Each count is an int
 * that stays 0 if its key is missing.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    class AddCardPresetResponse
    {
        [JsonProperty(PropertyName = "presetId")]
        public long PresetId { get; set; }
        /// <summary>
        /// 可以应用的影院数量
        /// </summary>
        [JsonProperty(PropertyName = "enables")]
        public int Enables { get; set; }
        /// <summary>
        /// 不能应用的影院数量
        /// </summary>
        [JsonProperty(PropertyName = "disables")]
        public int Disables { get; set; }
    }
}
