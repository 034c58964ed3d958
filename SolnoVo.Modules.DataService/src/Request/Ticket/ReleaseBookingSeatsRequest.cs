/*
 * Frees seats held in booking state on one schedule. It names the cinema, operator, schedule,
 * through flag, seat codes and reservation order id. The constructor fixes the target API.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 释放预订状态座位
    /// </summary>
    internal class ReleaseBookingSeatsRequest : RequestBase
    {
        public ReleaseBookingSeatsRequest()
        {
            // The fields match ReleaseReserveSeatsRequest one for one, so only the API constant
            // set here tells the two apart. Unlike the lock and release-lock requests, no schedule
            // key is sent.
            Api = ApiName.YKSE_SOLNOVO_SEAT_RELEASEBOOKINGSEATS;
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
