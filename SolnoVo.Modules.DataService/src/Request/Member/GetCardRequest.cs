/*
 * Request body for looking up one member card by number, scoped by lease code and cinema id.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    public class GetCardRequest : RequestBase
    {
        public GetCardRequest()
        {
            // The endpoint is fixed at construction, before any initializer assigns the three
            // strings.
            this.Api = ApiName.YKSE_SOLNOVO_CARD_GETCARD;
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
        /// 会员卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }
    }
}
