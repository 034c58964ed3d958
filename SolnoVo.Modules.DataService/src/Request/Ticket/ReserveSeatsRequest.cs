/*
 * Turns a seat lock into a reservation. It names the lock order id, a remark, the seat count and
 * the user identifier, for one cinema and operator. The constructor sets the reservation API.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 预约
    /// </summary>
    internal class ReserveSeatsRequest : RequestBase
    {
        public ReserveSeatsRequest()
        {
            // SeatNum has to match the number of seats locked under LockOrderId; for example, a
            // lock on "5_1" and "5_2" needs SeatNum 2. An unset SeatNum sends 0. Identifier
            // carries the user's phone number as text.
            Api = ApiName.YKSE_SOLNOVO_SEAT_RESERVESEATS;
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
        /// 锁座订单Id
        /// </summary>
        [JsonProperty(PropertyName = "lockOrderId")]
        public string LockOrderId { get; set; }

        /// <summary>
        /// 预约备注
        /// </summary>
        [JsonProperty(PropertyName = "remark")]
        public string Remark { get; set; }

        /// <summary>
        /// 预约锁座数，需要与已锁定的座位数一致
        /// </summary>
        [JsonProperty(PropertyName = "seatNum")]
        public int SeatNum { get; set; }

        /// <summary>
        /// 用户手机号
        /// </summary>
        [JsonProperty(PropertyName = "identifier")]
        public string Identifier { get; set; }
    }
}
