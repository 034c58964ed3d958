/*
 * Sends the data for relating a card. It carries a preset id as a long, a rule code, media type,
 * card number and chip code, along with tenant, cinema and operator account.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// PresetId is a long, so an instance whose PresetId is never set carries 0; the string fields
    /// stay null.
    /// </summary>
    public class RelateCardRequest : RequestBase
    {
        public RelateCardRequest()
        {
            // The constructor sets only the API name; no field gets a default here.
            Api = ApiName.YKSE_SOLNOVO_CARD_RELATECARD;
        }

        /// <summary>
        /// 租户编号
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]        
        public string LeaseCode { get; set; }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]        
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 操作员账户
        /// </summary>
        [JsonProperty(PropertyName = "operator")]        
        public string Operator { get; set; }

        /// <summary>
        /// 预制卡编号
        /// </summary>
        [JsonProperty(PropertyName = "presetId")]        
        public long PresetId { get; set; }

        /// <summary>
        /// 介质类型:用于自动匹配卡介质类型的卡号
        /// </summary>
        [JsonProperty(PropertyName = "mediaType")]        
        public string MediaType { get; set; }

        /// <summary>
        /// 会员规则Code；
        /// </summary>
        [JsonProperty(PropertyName = "ruleCode")]        
        public string RuleCode { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]        
        public string CardNo { get; set; }

        /// <summary>
        /// 芯片号
        /// </summary>
        [JsonProperty(PropertyName = "chipCode")]        
        public string ChipCode { get; set; }
    }
}
