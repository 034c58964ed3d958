/*
 * One booking order in a list result as read from JSON: who booked, their identity document, when,
 * how many seats, the full schedule as a GetSchedulesResponse, and the seats. The seats reuse the
 * seat type from GetSeatsResponse, so any seat field the payload omits keeps its zero or null
 * default.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// IdentifierType is bound to the identifyType key, not to an identifierType key. SeatNum is
    /// read separately from Seats, so both values come straight from the payload and nothing here
    /// keeps SeatNum equal to Seats.Count.
    /// </summary>
    class GetBookingSeatListResponse
    {
        /// <summary>
        /// 预约号
        /// </summary>
        [JsonProperty(PropertyName = "bookingOrderId")]
        public string BookingOrderId { get; set; }

        /// <summary>
        ///备注
        /// </summary>
        [JsonProperty(PropertyName = "remark")]
        public string Remark { get; set; }

        /// <summary>
        /// 预约人
        /// </summary>
        [JsonProperty(PropertyName = "bookingUser")]
        public string BookingUser { get; set; }

        /// <summary>
        /// 证件类型
        /// </summary>
        [JsonProperty(PropertyName = "identifyType")]
        public string IdentifierType { get; set; }

        /// <summary>
        /// 证件号码
        /// </summary>
        [JsonProperty(PropertyName = "identifier")]
        public string Identifier { get; set; }

        /// <summary>
        /// 预约时间
        /// </summary>
        [JsonProperty(PropertyName = "bookingDate")]
        public DateTime BookingDate { get; set; }

        /// <summary>
        /// 预约座位数
        /// </summary>
        [JsonProperty(PropertyName = "seatNum")]
        public int SeatNum { get; set; }

        /// <summary>
        /// 场次信息
        /// </summary>
        [JsonProperty(PropertyName = "schedule")]
        public GetSchedulesResponse Schedule { get; set; }

        /// <summary>
        /// 座位信息
        /// </summary>
        [JsonProperty(PropertyName = "seats")]
        public List<GetSeatsResponse.SeatPlan.Section.Seat> Seats { get; set; }
    }
}
