/*
 * Asks for the card code rules of one cinema, filtered by CardType; the three string fields go out
 * under the keys named in their JsonProperty attributes.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 获取卡编码规则请求体
    /// </summary>
    public class GetCardRuleListRequest:RequestBase
    {
        public GetCardRuleListRequest()
        {
            // Binds the request to ApiName.YKSE_SOLNOVO_CARD_GETCARDRULES; every field is a
            // string, so any left unset stays null.
            this.Api = ApiName.YKSE_SOLNOVO_CARD_GETCARDRULES;
        }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 顶权码
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        /// <summary>
        /// 卡类型
        /// </summary>
        [JsonProperty(PropertyName = "cardType")]
        public string CardType { get; set; }
    }
}
