/*
 * Requests one page of a card's recharge records for a tenant and cinema. The shape matches the
 * payment-log request, but the constructor binds the recharges API name instead.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    public class GetRechargesRequest : RequestBase
    {
        /// <summary>
        /// Paging fields are ints and start at 0, so a page number or size left unset is sent as 0
        /// rather than omitted.
        /// </summary>
        public GetRechargesRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_CARD_GETRECHARGES;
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
        /// 会员卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }

        /// <summary>
        /// 页码
        /// </summary>
        [JsonProperty(PropertyName = "pageNo")]
        public int PageNo { get; set; }

        /// <summary>
        /// 每页数量
        /// </summary>
        [JsonProperty(PropertyName = "pageSize")]
        public int PageSize { get; set; }
    }
}
