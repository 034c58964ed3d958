/*
 * Promotion details nested in GetCardSaleRuleResponse.Promo: a code, a name and a description,
 * each a string bound by its JSON key.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    public class PromoInfo
    {
        //活动代码
        [JsonProperty("activityCode")]
        public string ActivityCode
        { get; set; }

        //活动名称
        [JsonProperty("activityName")]
        public string ActivityName { get; set; }

        //活动说明
        [JsonProperty("activityDesc")]
        public string ActivityDesc { get; set; }
    }
}
