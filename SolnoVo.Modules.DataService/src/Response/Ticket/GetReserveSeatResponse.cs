/*
 * A single reservation order read from JSON: the list entry's fields without the schedule or seat
 * count, plus its seats.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// No seat count is carried, so callers count Seats, which is null if the seats key is missing.
    /// ReserveDate is DateTime.MinValue when reserveDate is absent, and Identifier is null when
    /// identifier is absent.
    /// </summary>
    class GetReserveSeatResponse
    {
        /// <summary>
        /// 预约号
        /// </summary>
        [JsonProperty(PropertyName = "reserveOrderId")]
        public string ReserveOrderId { get; set; }

        /// <summary>
        ///备注
        /// </summary>
        [JsonProperty(PropertyName = "remark")]
        public string Remark { get; set; }

        /// <summary>
        /// 预约人
        /// </summary>
        [JsonProperty(PropertyName = "reserveUser")]
        public string ReserveUser { get; set; }

        /// <summary>
        /// 预约时间
        /// </summary>
        [JsonProperty(PropertyName = "reserveDate")]
        public DateTime ReserveDate { get; set; }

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
