/*
 * Carries the lookup keys for a card's sale rule: tenant and cinema codes plus the card number,
 * chip code and media type. Each property is mapped to a camelCase JSON key by a Newtonsoft
 * attribute, and the constructor ties the object to its API name.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    public class GetCardSaleRuleRequest : RequestBase
    {
        public GetCardSaleRuleRequest()
        {
            // Set in the constructor, so every instance names its API without the caller doing so;
            // the value goes into the inherited Api member.
            Api = ApiName.YKSE_SOLNOVO_CARD_GETCARDSALERULE;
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
        /// 介质类型 会员卡领卡时选择的介质类型
        /// </summary>
        [JsonProperty(PropertyName = "mediaType")]
        public string MediaType { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary> 
        [JsonProperty(PropertyName = "cardNo")]                     
        public string CardNo { get; set; }

        /// <summary>
        /// 会员卡芯片码
        /// </summary>               
        [JsonProperty(PropertyName = "chipCode")]                    
        public string ChipCode { get; set; }
    }
}
