/*
 * Per-cinema timing limits read from JSON as whole minutes.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// Each value is an int that defaults to 0 when its key is missing, which reads as a
    /// zero-minute limit.
    /// </summary>
    class GetCinemaPosInfoResponse
    {
        /// <summary>
        /// 电影售票可提前多少分钟
        /// </summary>
        [JsonProperty(PropertyName = "saleTime")]
        public int SaleTime { get; set; }

        /// <summary>
        /// 电影退票退票前多久不可以退票
        /// </summary>
        [JsonProperty(PropertyName = "refundTime")]
        public int RefundTime { get; set; }

        /// <summary>
        /// 退、取预约单关场前多少分钟
        /// </summary>
        [JsonProperty(PropertyName = "releaseBookingOrderTime")]
        public int ReleaseBookingOrderTime { get; set; }
    }
}
