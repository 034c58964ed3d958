/*
 * Carries a seat-lock request. The constructor sets the inherited Api to
 * ApiName.YKSE_SOLNOVO_SEAT_LOCKBOOKINGSEATS, and the caller names the cinema and operator, the
 * schedule by id, key and string through flag, a lock order id, an external lock id, and the
 * chosen seat codes as a JSON array.
 */
using System.Collections.Generic;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    #region 下单选座前->选好座位-->锁定座位
    /// <summary>
    /// 下单选座前->选好座位-->锁定座位请求对象
    /// </summary>
    class LockBookingSeatsRequest : RequestBase
    {
        /// <summary>
        /// LockOrderId and ScheduleKey are the same kinds of values that
        /// SubmitOrderRequest.Schedule carries. SeatCodes is a plain list of seat code strings, not
        /// the priced Seat objects of the order request.
        /// </summary>
        public LockBookingSeatsRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_SEAT_LOCKBOOKINGSEATS;
        }

        /// <summary>
        /// 影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 操作员Id
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }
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
        /// 排期key
        /// </summary>
        [JsonProperty(PropertyName = "scheduleKey")]
        public string ScheduleKey { get; set; }
        /// <summary>
        /// 锁定订单Id(座位唯一标识)
        /// </summary>
        [JsonProperty(PropertyName = "lockOrderId")]
        public string LockOrderId { get; set; }
        /// <summary>
        /// 外部锁定订单Id
        /// </summary>
        [JsonProperty(PropertyName = "outLockId")]
        public string OutLockId { get; set; }

        /// <summary>
        /// 座位编码
        /// </summary>
        [JsonProperty(PropertyName = "seatCodes")]
        public List<string> SeatCodes { get; set; }
    }
    #endregion
}
