/*
 * Looks up one reserve seat by cinema, schedule, through flag and seat code, with the inherited
 * Api set to ApiName.YKSE_SOLNOVO_SEAT_GETRESERVESEAT.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// The field set matches GetBookingSeatRequest, so the Api value set in the constructor is the
    /// only difference between the two requests.
    /// </summary>
    class GetReserveSeatRequest : RequestBase
    {
        public GetReserveSeatRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_SEAT_GETRESERVESEAT;
        }

        /// <summary>
        /// 影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { set; get; }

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

        /// <summary>
        /// 座位编码
        /// </summary>
        [JsonProperty(PropertyName = "seatCode")]
        public string SeatCode { set; get; }
    }
}
