/*
 * Records a back-entered sale on one schedule: a ticket type id and name, the number sold, the
 * price of a single ticket, the caller's serial number, the operator and a through-sale flag. The
 * constructor points the request at the past-sale API, and each property is written under its JSON
 * name.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 补录
    /// </summary>
    internal class PastSaleRequest : RequestBase
    {
        public PastSaleRequest()
        {
            // Here ThroughFlag is a bool, unlike the string ThroughFlag on the seat requests, so
            // it goes out as true or false. SoldCount and Amount are value types, so unset ones
            // send 0. Amount is a decimal, which keeps fractional prices exact.
            Api = ApiName.YKSE_SOLNOVO_ORDER_PASTSALE;
        }
        /// <summary>
        /// 购票方影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 第三方流水号
        /// </summary>
        [JsonProperty(PropertyName = "outPastSaleId")]
        public string OutPastSaleId { get; set; }

        /// <summary>
        /// 订场系统排期Id
        /// </summary>
        [JsonProperty(PropertyName = "scheduleId")]
        public string ScheduleId { get; set; }

        /// <summary>
        /// Base64编码
        /// </summary>
        [JsonProperty(PropertyName = "scheduleKey")]
        public string ScheduleKey { get; set; }

        /// <summary>
        /// 票类型id
        /// </summary>
        [JsonProperty(PropertyName = "ticketTypeId")]
        public string TicketTypeId { get; set; }

        /// <summary>
        /// 票类型名称
        /// </summary>
        [JsonProperty(PropertyName = "ticketTypeName")]
        public string TicketTypeName { get; set; }

        /// <summary>
        /// 卖出张数
        /// </summary>
        [JsonProperty(PropertyName = "soldCount")]
        public int SoldCount { get; set; }

        /// <summary>
        /// 单票价格
        /// </summary>
        [JsonProperty(PropertyName = "amount")]
        public decimal Amount { get; set; }

        /// <summary>
        /// 操作人id
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }

        /// <summary>
        /// 是否通销
        /// </summary>
        [JsonProperty(PropertyName = "throughFlag")]
        public bool ThroughFlag { get; set; }
    }
}
