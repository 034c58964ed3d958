/*
 * The sale state of one seat in a schedule as read from JSON: its code, status string, lock order
 * id, channel, print flag and seller.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// LockOrderId is bound to a capitalised LockOrderId key, but Newtonsoft's case-insensitive
    /// fallback on read also accepts lockOrderId. IsPrint reads the print key and is false when
    /// that key is absent, and a JSON null there fails deserialization because bool is not
    /// nullable.
    /// </summary>
    class GetScheduleSoldSeatsResponse
    {
        /// <summary>
        /// 座位编码
        /// </summary>
        [JsonProperty(PropertyName = "seatCode")]
        public string SeatCode { get; set; }

        /// <summary>
        /// 场次中座位的当前销售状态
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }

        /// <summary>
        /// 该座位需要的锁座id
        /// </summary>
        [JsonProperty(PropertyName = "LockOrderId")]
        public string LockOrderId { get; set; }

        /// <summary>
        /// 渠道类型
        /// </summary>
        [JsonProperty(PropertyName = "channelType")]
        public string ChannelType { get; set; }

        /// <summary>
        ///渠道编码
        /// </summary>
        [JsonProperty(PropertyName = "channelCode")]
        public string ChannelCode { get; set; }

        /// <summary>
        ///是否已打印
        /// </summary>
        [JsonProperty(PropertyName = "print")]
        public bool IsPrint { get; set; }

        /// <summary>
        /// 售卖人
        /// </summary>
        [JsonProperty(PropertyName = "createUser")]
        public string CreateUser { get; set; }
    }
}
