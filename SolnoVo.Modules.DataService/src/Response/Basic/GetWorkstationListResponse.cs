/*
 * Carries the settings of one workstation at a cinema: its usage scenario, hall, deduction place,
 * whether it may print sale slips, its POS code and whether a customer screen is attached.
 * Newtonsoft.Json fills each property from the JSON key in its attribute. Every property is a
 * string, including yes/no switches such as allowPrintTicket and useClientScreen, so their
 * encoding is whatever text the service sends.
 */
namespace SolnoVo.Modules.DataService.Response.Basic
{
    using Newtonsoft.Json;

    /// <summary>
    /// Id maps the plain JSON key id, and PlaceId holds the hall identifier under the key placeId.
    /// Cinema, hall, deduction place and client screen are kept as string identifiers with no
    /// nested objects. A key missing from the JSON leaves its property null, so ClientScreenId is
    /// null when no value is sent.
    /// </summary>
    internal class GetWorkstationListResponse
    {
        /// <summary>
        /// 工作站Id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 工作站名称
        /// </summary>
        [JsonProperty(PropertyName = "workstationName")]
        public string WorkstationName { get; set; }

        /// <summary>
        /// 影院Id
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 使用场景
        /// </summary>
        [JsonProperty(PropertyName = "usageScenarios")]
        public string UsageScenarios { get; set; }

        /// <summary>
        /// 影厅Id
        /// </summary>
        [JsonProperty(PropertyName = "placeId")]
        public string PlaceId { get; set; }

        /// <summary>
        /// 扣款场所类别
        /// </summary>
        [JsonProperty(PropertyName = "deductionPlaceType")]
        public string DeductionPlaceType { get; set; }

        /// <summary>
        /// 扣款场所
        /// </summary>
        [JsonProperty(PropertyName = "deductionPlaceId")]
        public string DeductionPlaceId { get; set; }

        /// <summary>
        /// 能否打印卖品单
        /// </summary>
        [JsonProperty(PropertyName = "allowPrintTicket")]
        public string AllowPrintTicket { get; set; }

        /// <summary>
        /// 收款机编号
        /// </summary>
        [JsonProperty(PropertyName = "posCode")]
        public string PosCode { get; set; }

        /// <summary>
        /// 是否使用客户屏
        /// </summary>
        [JsonProperty(PropertyName = "useClientScreen")]
        public string UseClientScreen { get; set; }

        /// <summary>
        /// 客户屏Id
        /// </summary>
        [JsonProperty(PropertyName = "clientScreenId")]
        public string ClientScreenId { get; set; }

        /// <summary>
        /// 工作站说明
        /// </summary>
        [JsonProperty(PropertyName = "workstationDescription")]
        public string WorkstationDescription { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [JsonProperty(PropertyName = "state")]
        public string State { get; set; }
    }
}
