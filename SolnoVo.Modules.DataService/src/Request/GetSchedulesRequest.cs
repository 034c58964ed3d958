/*
 * Holds the query for one cinema's schedule list on a single show date. The constructor fixes
 * which API the request targets, and the two string properties are written under the JSON names
 * their attributes give.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request
{
    /// <summary>
    /// 获取排期列表
    /// </summary>
    internal class GetSchedulesRequest : RequestBase
    {
        public GetSchedulesRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_SCHEDULE_GETSCHEDULES;
        }

        /// <summary>
        /// 查询放映影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 放映日期 yyyy-MM-dd
        /// </summary>
        [JsonProperty(PropertyName = "showDate")]
        public string ShowDate { get; set; }
    }
}
