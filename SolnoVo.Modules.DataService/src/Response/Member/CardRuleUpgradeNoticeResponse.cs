/*
 * Card grade-rule upgrade notice read from a reply. Its flags default to false and GradeType to 0
 * when those fields are missing, so an absent flag reads as not shown and not changed.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    class CardRuleUpgradeNoticeResponse
    {
        [JsonProperty(PropertyName = "showNoticePOS")]
        public bool ShowNoticePOS { get; set; }

        [JsonProperty(PropertyName = "upgradeChangeCard")]
        public bool UpgradeChangeCard { get; set; }

        [JsonProperty(PropertyName = "upgradeRuleName")]
        public string UpgradeRuleName { get; set; }

        [JsonProperty(PropertyName = "gradeRuleId")]
        public string GradeRuleId { get; set; }

        [JsonProperty(PropertyName = "ruleId")]
        public string RuleId { get; set; }

        [JsonProperty(PropertyName = "ruleName")]
        public string RuleName { get; set; }

        [JsonProperty(PropertyName = "gradeType")]
        public int GradeType { get; set; }
    }
}
