/*
 * Fetches schedule information for one schedule by cinema, schedule id and through flag. The
 * inherited Api is set to ApiName.YKSE_SOLNOVO_SCHEDULE_GETSCHEDULEINFO.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 根据节目Id/商户号查询放映计划列表(2.2.0)
    /// </summary>
    internal class GetScheduleInfoRequest : RequestBase
    {
        /// <summary>
        /// ThroughFlag is a string, as in the seat query requests, not the bool used in
        /// SubmitOrderRequest.Schedule.
        /// </summary>
        public GetScheduleInfoRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_SCHEDULE_GETSCHEDULEINFO;
        }

        /// <summary>
        /// 影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }


        /// <summary>
        /// 排期id
        /// </summary>
        [JsonProperty(PropertyName = "scheduleId")]
        public string ScheduleId { get; set; }

        /// <summary>
        /// 直通车标识
        /// </summary>
        [JsonProperty(PropertyName = "throughFlag")]
        public string ThroughFlag { get; set; }
    }
}
