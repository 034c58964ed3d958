/*
 * One payment log entry bound by Newtonsoft.Json. The amounts are longs, the trade time is an
 * unparsed string, and the cinema name is included.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    public class GetPayLogsResponse
    {

        /// <summary>
        /// 卡金额
        /// </summary>
        [JsonProperty(PropertyName = "cardAmount")]
        public long CardAmount { get; set; }

        /// <summary>
        /// 实付金额
        /// </summary>
        [JsonProperty(PropertyName = "payAmount")]
        public long PayAmount { get; set; }


        /// <summary>
        /// 交易时间
        /// </summary>
        [JsonProperty(PropertyName = "tradeTime")]
        public string TradeTime { get; set; }


        /// <summary>
        /// 退款金额
        /// </summary>
        [JsonProperty(PropertyName = "refundAmount")]
        public long RefundAmount { get; set; }

        /// <summary>
        /// 影院名称
        /// </summary>
        [JsonProperty(PropertyName = "cinemaName")]
        public string CinemaName { get; set; }
    }
}
