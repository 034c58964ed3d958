/*
 * Result of locking reserve seats as read from JSON: a lock order id, an outside id and a list of
 * locked seat codes.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    class LockReserveSeatsResponse
    {
        /// <summary>
        /// 锁座订单号
        /// </summary>
        [JsonProperty(PropertyName = "lockOrderId")]
        public string LockOrderId { get; set; }

        /// <summary>
        /// 外部订单Id
        /// </summary>
        [JsonProperty(PropertyName = "outLockId")]
        public string OutLockId { get; set; }

        /// <summary>
        ///锁座的座位信息
        /// </summary>
        [JsonProperty(PropertyName = "seats")]
        public List<Seat> Seats { get; set; }

        /// <summary>
        /// Holds only a seat code. It matches the other lock responses' Seat in shape but is a
        /// separate type, so lists of one cannot be assigned to the other.
        /// </summary>
        public class Seat
        {
            /// <summary>
            /// 座位编码
            /// </summary>
            [JsonProperty(PropertyName = "seatCode")]
            public string SeatCode { get; set; }
        }
    }
}
