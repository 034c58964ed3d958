/*
 * Releases seats held by a reservation, identified by the reservation order id, schedule and seat
 * codes for one cinema and operator. The constructor sets the API.
 */
using System.Collections.Generic;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 释放预约座位
    /// </summary>
    internal class ReleaseReserveSeatsRequest : RequestBase
    {
        public ReleaseReserveSeatsRequest()
        {
            // The property set is the same as ReleaseBookingSeatsRequest, so this API constant is
            // the only difference. SeatCodes holds strings such as "5_1" and stays null until a
            // list is assigned.
            Api = ApiName.YKSE_SOLNOVO_SEAT_RELEASERESERVESEATS;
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

        /// <summary>
        /// 座位唯一键座位列表,比如：5_1,5_2
        /// </summary>
        [JsonProperty(PropertyName = "seatCodes")]
        public List<string> SeatCodes { get; set; }

        /// <summary>
        /// 预约订单Id
        /// </summary>
        [JsonProperty(PropertyName = "reserveOrderId")]
        public string ReserveOrderId { get; set; }
    }
}
