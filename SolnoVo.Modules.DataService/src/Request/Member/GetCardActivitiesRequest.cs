/*
 * Paged request for the card marketing activities of one POS, scoped by lease code and cinema id.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    public class GetCardActivitiesRequest : RequestBase
    {
        public GetCardActivitiesRequest()
        {
            // The endpoint is fixed here. PageNo and PageSize are ints, so an instance built
            // without them carries 0 for both.
            Api = ApiName.YKSE_SOLNOVO_MARKETING_GETCARDACTIVITIES;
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
        /// 页数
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
