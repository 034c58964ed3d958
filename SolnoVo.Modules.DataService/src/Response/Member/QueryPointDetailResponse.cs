/*
 * One points movement of a member as read from the service: the channel and cinema, descriptions,
 * the amount, the creation time and the linked trade order.
 */
using Newtonsoft.Json;
using System;

namespace SolnoVo.Modules.DataService.Response.Member
{
    class QueryPointDetailResponse
    {
        [JsonProperty(PropertyName = "channelCode")]
        public string ChannelCode { get; set; }

        [JsonProperty(PropertyName = "channelName")]
        public string ChannelName { get; set; }

        [JsonProperty(PropertyName = "outOrderFromRemark")]
        public string OutOrderFromRemark { get; set; }

        [JsonProperty(PropertyName = "cinemaName")]
        public string CinemaName { get; set; }

        [JsonProperty(PropertyName = "outDescription")]
        public string OutDescription { get; set; }

        /// <summary>
        /// Amount is a string, not a number, so any arithmetic needs parsing first.
        /// </summary>
        [JsonProperty(PropertyName = "amount")]
        public string Amount { get; set; }

        /// <summary>
        /// An omitted gmtCreate reads as DateTime.MinValue.
        /// </summary>
        [JsonProperty(PropertyName = "gmtCreate")]
        public DateTime GmtCreate { get; set; }

        [JsonProperty(PropertyName = "tradeOrderId")]
        public string TradeOrderId { get; set; }
    }
}
