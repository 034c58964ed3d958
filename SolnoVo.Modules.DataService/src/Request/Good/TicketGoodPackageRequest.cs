/*
 * Describes the query for gift-package drink activities tied to a showing, as a Newtonsoft.Json
 * payload. The constructor fixes the Api value, so callers only fill the five string fields, which
 * serialize under the camelCase keys in the attributes. The class has no access modifier, so it is
 * internal to this assembly.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
namespace SolnoVo.Modules.DataService.Request.Good
{
    /// <summary>
    /// 赠裹饮品查询
    /// </summary>
    class TicketGoodPackageRequest : RequestBase
    {
        /// <summary>
        /// Every new instance is bound to the package-activity query and never needs the Api set by
        /// hand.
        /// </summary>
        public TicketGoodPackageRequest()
        {
            // Sets the Api property inherited from RequestBase to the ApiName constant for the
            // marketing package-activity list query.
            Api = SolnoVo.Modules.DataService.Parameter.ApiName.YKSE_SOLNOVO_MARKETING_QUERYPACKAGEACTIVITYLIST;
        }

        /// <summary>
        /// 连锁标志
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }
        /// <summary>
        /// 片次ID
        /// </summary>
        [JsonProperty(PropertyName = "scheduleId")]
        public string ScheduleId { get; set; }
        /// <summary>
        /// 影城ID
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 自助机ID
        /// </summary>
        [JsonProperty(PropertyName = "workStationId")]
        public string WorkStationId { get; set; }
        /// <summary>
        /// 是否直接显示可用的(传入为空代表获取列表 S表示直接取单个最优活动)
        /// </summary>
        [JsonProperty(PropertyName = "throughFlag")]
        public string ThroughFlag { get; set; }
    }
}
