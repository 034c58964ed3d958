/*
 * Request body for one card sale rule, fetched by its numeric rule id within a lease and cinema.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    public class GetCardSaleRuleByRuleIdRequest : RequestBase
    {
        public GetCardSaleRuleByRuleIdRequest()
        {
            // RuleId is a long, so an instance built without it carries 0, and it is written to
            // JSON as a number rather than a string.
            this.Api = ApiName.YKSE_SOLNOVO_CARD_GETCARDSALERULEBYRULEID;
        }

        /// <summary>
        /// 租户code
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }
        /// <summary>
        /// POS机编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 售卖规则id
        /// </summary>
        [JsonProperty(PropertyName = "ruleId")]
        public long RuleId { get; set; }
    }
}
