/*
 * Request body for relating a new card to an existing preset. It carries the lease and cinema ids,
 * the operator, the preset id, a media type, a sale rule code, and the new card number with its
 * chip code.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    public class AgainRelateCardRequest : RequestBase
    {
        public AgainRelateCardRequest()
        {
            // PresetId is a long, so unlike the string fields it holds 0 rather than null when
            // never set, and Newtonsoft.Json writes it as a JSON number.
            Api = ApiName.YKSE_SOLNOVO_CARD_AGAINRELATECARD;
        }

        /// <summary>
        /// 租户编号
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }
        /// <summary>
        /// Pos机编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        [JsonProperty(PropertyName = "operator")]
        public string Operator { get; set; }
        /// <summary>
        /// 预开卡ID
        /// </summary>
        [JsonProperty(PropertyName = "presetId")]
        public long PresetId { get; set; }
        /// <summary>
        /// 介质类型，为空则不校验
        /// </summary>
        [JsonProperty(PropertyName = "mediaType")]
        public string MediaType { get; set; }
        /// <summary>
        /// 卡售卖规则编码，为空则不校验
        /// </summary>
        [JsonProperty(PropertyName = "ruleCode")]
        public string RuleCode { get; set; }
        /// <summary>
        /// 新的会员卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }
        /// <summary>
        /// 芯片编号，若CardNo不为空，ChipCode为空时，当老卡没有芯片时，不需校验
        /// </summary>
        [JsonProperty(PropertyName = "chipCode")]
        public string ChipCode { get; set; }
    }
}
