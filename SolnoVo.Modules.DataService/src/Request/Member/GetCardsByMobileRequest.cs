/*
 * Looks up member cards by mobile number within one cinema, sending only cinemaLinkId and mobile.
 * The constructor sets the ApiName constant, so callers fill just those two strings.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 查询会员卡上限
    /// </summary>
    public class GetCardsByMobileRequest : RequestBase
    {
        /// <summary>
        /// 查询会员卡上限
        /// </summary>
        public GetCardsByMobileRequest()
        {
            // Binds the request to the get-cards-by-mobile ApiName constant.
            Api = SolnoVo.Modules.DataService.Parameter.ApiName.YKSE_SOLNOVO_CARD_GETCARDSBYMOBILE;
        }

        /// <summary>
        /// 影城ID
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        [JsonProperty(PropertyName = "mobile")]
        public string Mobile { get; set; }
    }
}
