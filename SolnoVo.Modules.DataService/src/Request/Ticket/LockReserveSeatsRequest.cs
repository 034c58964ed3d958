/*
 * Builds the request that locks seats for a reservation. It names the cinema, schedule and
 * operator, the caller's own order id and serial number, the Base64 schedule key and the seat
 * codes to hold. The constructor sets the target API, and Newtonsoft.Json writes each property
 * under its attribute name.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 锁预约座位
    /// </summary>
    internal class LockReserveSeatsRequest : RequestBase
    {
        public LockReserveSeatsRequest()
        {
            // The fields match LockSeatsRequest, but this constant sends the request to a
            // different API. SeatCodes holds strings such as "5_1" and "5_2". No list is created
            // here, so SeatCodes stays null until the caller assigns one.
            Api = ApiName.YKSE_SOLNOVO_SEAT_LOCKRESERVESEATS;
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
        /// 订场系统排期id
        /// </summary>
        [JsonProperty(PropertyName = "scheduleId")]
        public string ScheduleId { get; set; }

        /// <summary>
        /// 比如：0001-0002
        /// </summary>
        [JsonProperty(PropertyName = "throughFlag")]
        public string ThroughFlag { get; set; }

        /// <summary>
        /// 需base64加密
        /// </summary>
        [JsonProperty(PropertyName = "scheduleKey")]
        public string ScheduleKey { get; set; }

        /// <summary>
        /// 第三方订单id
        /// </summary>
        [JsonProperty(PropertyName = "lockOrderId")]
        public string LockOrderId { get; set; }

        /// <summary>
        /// 第三方流水号
        /// </summary>
        [JsonProperty(PropertyName = "outLockId")]
        public string OutLockId { get; set; }

        /// <summary>
        /// 座位唯一键座位列表,比如：5_1,5_2
        /// </summary>
        [JsonProperty(PropertyName = "seatCodes")]
        public List<string>SeatCodes { get; set; }
    }
}
