/*
 * A single booking order read from JSON, shaped like a GetBookingSeatListResponse entry but
 * without its schedule and seat count. Its seats are again typed as GetSeatsResponse's Seat.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// IdentifierType reads the identifyType key. No seat count is carried, so callers that need
    /// one take Seats.Count, which throws on a null list when the seats key is absent.
    /// </summary>
    class GetBookingSeatResponse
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
        /// 预约时间
        /// </summary>
        [JsonProperty(PropertyName = "bookingDate")]
        public DateTime BookingDate { get; set; }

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
        /// 预约的座位列表
        /// </summary>
        [JsonProperty(PropertyName = "seats")]
        public List<GetSeatsResponse.SeatPlan.Section.Seat> Seats { get; set; }
    }
}
