/*
 * Requests one page of a card's payment log for a tenant and cinema, with the page number and page
 * size as ints alongside the string keys.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    public class GetPayLogsRequest : RequestBase
    {
        /// <summary>
        /// PageNo and PageSize are ints, so they have no "absent" state: an instance built without
        /// setting them carries 0 for each. The constructor sets only the API name.
        /// </summary>
        public GetPayLogsRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_CARD_GETPAYLOGS;
        }

        /// <summary>
        /// 租户编号
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        /// <summary>
        /// 院线编号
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
