/*
 * Holds the parameters for a merchandise-info query as a JSON-serializable request. The
 * constructor sets the inherited Api to ApiName.YKSE_SOLNOVO_MARKETING_QUERYMERCHANDISEINFO, and
 * callers fill the cinema, lease, schedule, workstation, seat and item fields. Wire names come
 * from the Newtonsoft JsonProperty attributes, and SeatCodes and ItemCodes travel as JSON arrays
 * of strings.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    #region 查询商品信息请求对象
    /// <summary>
    /// 查询商品信息请求对象
    /// </summary>
    class QueryMerchandiseInfoRequest : RequestBase
    {
        /// <summary>
        /// Api is set here rather than by callers, so every new instance carries the same value
        /// before any field is filled.
        /// </summary>
        public QueryMerchandiseInfoRequest()
        {
            // ThroughFlag is a string here, while SubmitOrderRequest.Schedule sends the same
            // throughFlag key as a bool. The workstation key here is workStationId with a capital
            // S, unlike workstationId in the order requests.
            Api = ApiName.YKSE_SOLNOVO_MARKETING_QUERYMERCHANDISEINFO;
        }

        /// <summary>
        /// 影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 租户编码
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }
        /// <summary>
        /// 排期id
        /// </summary>
        [JsonProperty(PropertyName = "scheduleId")]
        public string ScheduleId { get; set; }
        /// <summary>
        /// 排期key
        /// </summary>
        [JsonProperty(PropertyName = "scheduleKey")]
        public string ScheduleKey { get; set; }
        /// <summary>
        /// 直通车标识
        /// </summary>
        [JsonProperty(PropertyName = "throughFlag")]
        public string ThroughFlag { get; set; }
        /// <summary>
        /// 工作站id
        /// </summary>
        [JsonProperty(PropertyName = "workStationId")]
        public string WorkStationId { get; set; }

        /// <summary>
        /// 选座座位编码
        /// </summary>
        [JsonProperty(PropertyName = "seatCodes")]
        public List<string> SeatCodes { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        [JsonProperty(PropertyName = "itemCodes")]
        public List<string> ItemCodes { get; set; }
    }
    #endregion
}
