namespace SolnoVo.Modules.DataService.Response.Member
{
    using Newtonsoft.Json;

    /// <summary>
    /// 获取可用活动列表接口响应实体
    /// </summary>
    public class GetCardActivitiesResponse
    {
        /// <summary>
        /// 规则名称
        /// </summary>
        [JsonProperty("cardRuleName")]
        public string CardRuleName { get; set; }

        /// <summary>
        /// 活动名称
        /// </summary>
        [JsonProperty("activityName")]
        public string ActivityName { get; set; }

        /// <summary>
        /// 是否已领光
        /// </summary>
        [JsonProperty("exhausted")]
        public bool Exhauted { get; set; }
        
        /// <summary>
        /// 活动描述
        /// </summary>
        [JsonProperty("activityDesc")]
        public string ActivityDesc { get; set; }
    }
}
