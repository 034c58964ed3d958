/*
 * Books seats held under a lock order id. The constructor sets the inherited Api to
 * ApiName.YKSE_SOLNOVO_SEAT_BOOKINGSEATS. The caller supplies the cinema, operator, lockOrderId, a
 * remark, a client-side seat count, an identifyType and identifier pair, and the schedule with its
 * through flag. LockOrderId is the same kind of field that LockBookingSeatsRequest and
 * SubmitOrderRequest.Schedule carry.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    #region 根据订单Id锁定座位请求对象
    /// <summary>
    /// 根据订单Id锁定座位请求对象
    /// </summary>
    class BookingSeatsRequest : RequestBase
    {
        /// <summary>
        /// Api is fixed here, so callers only set the data fields.
        /// </summary>
        public BookingSeatsRequest()
        {
            // SeatNum is an int and stays 0 if left unset, while ThroughFlag is a string here,
            // unlike the bool in SubmitOrderRequest.Schedule.
            Api = ApiName.YKSE_SOLNOVO_SEAT_BOOKINGSEATS;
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
        /// 锁定订单Id
        /// </summary>
        [JsonProperty(PropertyName = "lockOrderId")]
        public string LockOrderId { get; set; }

        /// <summary>
        /// 备注请求
        /// </summary>
        [JsonProperty(PropertyName = "remark")]
        public string Remark { get; set; }

        /// <summary>
        /// 客户端座位数
        /// </summary>
        [JsonProperty(PropertyName = "seatNum")]
        public int SeatNum { get; set; }
        #region 座位标识信息
        /// <summary>
        /// 座位标识类型
        /// </summary>
        [JsonProperty(PropertyName = "identifyType")]
        public string IdentifyType { get; set; }

        /// <summary>
        /// 座位标识
        /// </summary>
        [JsonProperty(PropertyName = "identifier")]
        public string Identifier { get; set; }
        #endregion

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
    #endregion
}
