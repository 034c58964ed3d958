/*
 * One row of a card preset listing. It has the same range fields as the detail response, but
 * reports each state as a count instead of a list of card numbers.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    class GetCardPresetListResponse
    {
        /// <summary>
        /// A 64-bit identifier, the same type as PresetId in the detail request.
        /// </summary>
        [JsonProperty(PropertyName = "presetId")]
        public long PresetId { get; set; }
        /// <summary>
        /// 卡号前缀
        /// </summary>
        [JsonProperty(PropertyName = "cardNoPre")]
        public string CardNoPre { get; set; }
        /// <summary>
        /// 卡号开始范围
        /// </summary>
        [JsonProperty(PropertyName = "cardNoBegin")]
        public string CardNoBegin{ get; set; }
        /// <summary>
        /// 卡号结束范围
        /// </summary>
        [JsonProperty(PropertyName = "cardNoEnd")]
        public string CardNoEnd { get; set; }
        /// <summary>
        /// 可售卡数量
        /// </summary>
        [JsonProperty(PropertyName = "enables")]
        public int Enables { get; set; }
        /// <summary>
        /// 已关联数量
        /// </summary>
        [JsonProperty(PropertyName = "relates")]
        public int Relates { get; set; }
        /// <summary>
        /// 已售卡数量
        /// </summary>
        [JsonProperty(PropertyName = "solds")]
        public int Solds { get; set; }
    }
}
