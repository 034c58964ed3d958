/*
 * Holds one card preset's number range and three lists of card numbers grouped by state, all
 * filled by Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.Member
{
    class GetCardPresetDetailResponse
    {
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
        /// 未关联的卡号
        /// </summary>
        [JsonProperty(PropertyName = "unrelates")]
        public List<string> Unrelates { get; set; }
        /// <summary>
        /// 已经关联的卡号
        /// </summary>
        [JsonProperty(PropertyName = "relateds")]
        public List<string> Relates{ get; set; }
        /// <summary>
        /// 已售出的卡号
        /// </summary>
        [JsonProperty(PropertyName = "solds")]
        public List<string> Solds { get; set; }
    }
}
