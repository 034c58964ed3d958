/*
 * Binds a card rule's code, parsed as a long, and its display name from JSON.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    class GetCardRuleListResponse
    {
        /// <summary>
        /// 规则代码
        /// </summary>
        [JsonProperty(PropertyName = "ruleCode")]
        public long RuleCode { get; set; }

        /// <summary>
        /// 规则名称
        /// </summary>
        [JsonProperty(PropertyName = "ruleName")]
        public string RuleName { get; set; }
    }
}
