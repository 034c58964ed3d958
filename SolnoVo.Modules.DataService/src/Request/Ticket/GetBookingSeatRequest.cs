/*
 * Looks up one booking seat by cinema, schedule, through flag and seat code. The constructor sets
 * the inherited Api to ApiName.YKSE_SOLNOVO_SEAT_GETBOOKINGSEAT.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 根据条件查询订单座位信息(2.2) 
    /// </summary>
    class GetBookingSeatRequest : RequestBase
    {
        /// <summary>
        /// The fields mirror GetReserveSeatRequest exactly, so the Api value set here is the only
        /// thing that tells the two requests apart. ThroughFlag is a string.
        /// </summary>
        public GetBookingSeatRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_SEAT_GETBOOKINGSEAT;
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
