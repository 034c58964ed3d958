/*
 * Releases reserved seats at the level of a schedule. Unlike ReleaseReserveSeatsRequest it carries
 * no seat codes and no reservation order id, only cinema, operator, schedule id and through flag.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 释放排期预约座位
    /// </summary>
    internal class ReleaseScheduleReserveSeatsRequest : RequestBase
    {
        public ReleaseScheduleReserveSeatsRequest()
        {
            // The constructor binds the request to its API constant. All four properties are
            // strings with no defaults, so each starts null.
            Api = ApiName.YKSE_SOLNOVO_SEAT_RELEASESCHEDULERESERVESEATS;
        }
        /// <summary>
        /// 购票方影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 操作人id
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }

        /// <summary>
        /// 订场系统排期Id
        /// </summary>
        [JsonProperty(PropertyName = "scheduleId")]
        public string ScheduleId { get; set; }

        /// <summary>
        /// 比如：0001-0002
        /// </summary>
        [JsonProperty(PropertyName = "throughFlag")]
        public string ThroughFlag { get; set; }
    }
}
