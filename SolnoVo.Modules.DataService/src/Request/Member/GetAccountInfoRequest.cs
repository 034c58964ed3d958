/*
 * Request body for a member card's account info, sent with only the cinema id and the card number.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    class GetAccountInfoRequest : RequestBase
    {
        public GetAccountInfoRequest()
        {
            // The endpoint is fixed at construction. Unlike GetCardRequest, this request sends no
            // lease code.
            this.Api = ApiName.YKSE_SOLNOVO_CARD_GETACCOUNTINFO;
        }

        /// <summary>
        /// POSid
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }
    }
}
