/*
 * One reservation order in a list result as read from JSON. It is shaped like the booking list
 * entry but keyed reserveOrderId, reserveUser and reserveDate, and it has no identity-type field.
 * The schedule is a full GetSchedulesResponse and the seats use GetSeatsResponse's Seat type, so
 * seat fields the payload does not return stay at their defaults.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// SeatNum and Seats are read independently, so nothing here keeps SeatNum equal to
    /// Seats.Count. A missing or null seats key leaves Seats null.
    /// </summary>
    class GetReserveSeatListResponse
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
        /// 证件号码
        /// </summary>
        [JsonProperty(PropertyName = "identifier")]
        public string Identifier { get; set; }

        /// <summary>
        /// 预约时间
        /// </summary>
        [JsonProperty(PropertyName = "reserveDate")]
        public DateTime ReserveDate { get; set; }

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
