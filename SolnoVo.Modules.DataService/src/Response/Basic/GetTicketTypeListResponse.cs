/*
 * Describes one ticket type returned by the service, which Newtonsoft.Json maps from the names in
 * each JsonProperty attribute. Flags such as limitlessFlag, discountFlag and state arrive as
 * strings, so callers compare text rather than booleans; only SortNo and CinemaCount are numeric.
 */
namespace SolnoVo.Modules.DataService.Response.Basic
{
    using Newtonsoft.Json;

    /// <summary>
    /// SortNo and CinemaCount are non-nullable ints. A missing key leaves them 0, and an explicit
    /// JSON null makes Newtonsoft.Json throw during deserialization. The key for CreateUser begins
    /// with a capital letter, unlike the other keys in this type.
    /// </summary>
    internal class GetTicketTypeListResponse
    {
        /// <summary>
        /// 票种类型编码
        /// </summary>
        [JsonProperty(PropertyName = "ticketTypeId")]
        public string TicketTypeId { get; set; }

        /// <summary>
        /// 票种类型名称
        /// </summary>
        [JsonProperty(PropertyName = "ticketTypeName")]
        public string TicketTypeName { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        [JsonProperty(PropertyName = "sortNo")]
        public int SortNo { get; set; }

        /// <summary>
        /// 票种属性类型
        /// </summary>
        [JsonProperty(PropertyName = "ticketProperty")]
        public string TicketProperty { get; set; }

        /// <summary>
        /// 票种属性 
        /// </summary>
        [JsonProperty(PropertyName = "ticketPropertyName")]
        public string TicketPropertyName { get; set; }

        /// <summary>
        /// 无限票标记
        /// </summary>
        [JsonProperty(PropertyName = "limitlessFlag")]
        public string LimitlessFlag { get; set; }

        /// <summary>
        /// 打折票标记
        /// </summary>
        [JsonProperty(PropertyName = "discountFlag")]
        public string DiscountFlag { get; set; }

        /// <summary>
        /// 是否可用
        /// </summary>
        [JsonProperty(PropertyName = "state")]
        public string State { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        [JsonProperty(PropertyName = "CreateUser")]
        public string CreateUser { get; set; }
        
        /// <summary>
        /// 租赁编码
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        /// <summary>
        /// 适用影院数量
        /// </summary>
        [JsonProperty(PropertyName = "cinemaCount")]
        public int CinemaCount { get; set; }
    }
}
