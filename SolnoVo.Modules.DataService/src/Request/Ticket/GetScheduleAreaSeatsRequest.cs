/*
 * Requests the area seat map of one schedule, sending only cinemaLinkId and scheduleId. The
 * inherited Api is set to ApiName.YKSE_SOLNOVO_SCHEDULE_GETSCHEDULEAREASEATS.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 排期区域座位图接口（区分价格）(2.2)
    /// </summary>
    internal class GetScheduleAreaSeatsRequest : RequestBase
    {
        /// <summary>
        /// No through flag is sent here, unlike GetScheduleInfoRequest and the seat lock requests.
        /// </summary>
        public GetScheduleAreaSeatsRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_SCHEDULE_GETSCHEDULEAREASEATS;
        }

        /// <summary>
        /// 影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 排期Id
        /// </summary>
        [JsonProperty(PropertyName = "scheduleId")]
        public string ScheduleId { get; set; }
    }
}
