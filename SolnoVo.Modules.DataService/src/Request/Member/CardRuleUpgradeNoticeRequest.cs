/*
 * Carries a card number and lease code to ask for the rule-upgrade notice of one member card. The
 * constructor fixes the target Api value, and Newtonsoft.Json writes the two strings under
 * camelCase keys.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 卡规则升级通知
    /// </summary>
    public class CardRuleUpgradeNoticeRequest : RequestBase
    {
        /// <summary>
        /// 卡规则升级通知
        /// </summary>
        public CardRuleUpgradeNoticeRequest()
        {
            // Selects the ApiName constant for the card rule-grade notice call on every new
            // instance.
            Api = SolnoVo.Modules.DataService.Parameter.ApiName.YKSE_SOLNOVO_CARD_GETCARDRULEGRADENOTICE;
        }

        /// <summary>
        /// 院线编码
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }
        /// <summary>
        /// 卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }
    }
}
