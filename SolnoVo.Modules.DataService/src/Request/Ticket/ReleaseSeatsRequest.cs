/*
 * Undoes a seat lock. It sends the caller's lock order id and serial number together with the
 * cinema, schedule, Base64 schedule key, through flag, operator and seat codes. The constructor
 * sets the release API.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 释放锁座
    /// </summary>
    internal class ReleaseSeatsRequest : RequestBase
    {
        public ReleaseSeatsRequest()
        {
            // The fields are the same as LockSeatsRequest, so the values a lock was built with fit
            // this request field for field; only the API constant differs. SeatCodes lists strings
            // such as "5_1" and stays null until assigned.
            Api = ApiName.YKSE_SOLNOVO_SEAT_RELEASESEATS;
        }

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
        /// 购票方影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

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
        /// 操作人id
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }

        /// <summary>
        /// 座位唯一键座位列表,比如：5_1,5_2
        /// </summary>
        [JsonProperty(PropertyName = "seatCodes")]
        public List<string> SeatCodes { get; set; }
    }
}
