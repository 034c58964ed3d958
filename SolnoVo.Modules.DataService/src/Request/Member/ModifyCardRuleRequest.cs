/*
 * Builds the request that moves a member card from one rule level to another. The caller names the
 * chain, the cinema, the operator and the card, and gives both the current code (OldRuleCode) and
 * the target code (NewRuleCode). All six values are plain strings that Newtonsoft.Json writes
 * under the camelCase keys in the attributes. Nothing in the class checks that the two codes
 * differ.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 卡规则升级
    /// </summary>
    public class ModifyCardRuleRequest : RequestBase
    {
        /// <summary>
        /// 卡规则升级
        /// </summary>
        public ModifyCardRuleRequest()
        {
            // Fixes the Api to the modify-card-rule ApiName constant for every new instance.
            Api = SolnoVo.Modules.DataService.Parameter.ApiName.YKSE_SOLNOVO_CARD_MODIFYCARDRULE;
        }

        /// <summary>
        /// 院线编码
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }
        /// <summary>
        /// 影城ID
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 操作者
        /// </summary>
        [JsonProperty(PropertyName = "operator")]
        public string Operator { get; set; }
        /// <summary>
        /// 卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }
        /// <summary>
        /// 原卡级别
        /// </summary>
        [JsonProperty(PropertyName = "oldRuleCode")]
        public string OldRuleCode { get; set; }
        /// <summary>
        /// 新卡级别
        /// </summary>
        [JsonProperty(PropertyName = "newRuleCode")]
        public string NewRuleCode { get; set; }
    }
}
