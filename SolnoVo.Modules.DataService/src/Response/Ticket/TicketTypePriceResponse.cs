using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// 获取票类型价格响应值
    /// </summary>
    internal class TicketTypePriceResponse
    {
        /// <summary>
        /// 票类型编号
        /// </summary>
        [JsonProperty(PropertyName = "ticketTypeId")]
        public string TicketTypeId { get; set; }

        /// <summary>
        /// 票类型名称
        /// </summary>
        [JsonProperty(PropertyName = "ticketTypeName")]
        public string TicketTypeName { get; set; }

        /// <summary>
        /// 票类型价格
        /// </summary>
        [JsonProperty(PropertyName = "ticketTypePrice")]
        public decimal TicketTypePrice { get; set; }
    }
}
