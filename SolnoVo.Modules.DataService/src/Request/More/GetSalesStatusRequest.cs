/*
 * Request body for the operating income report at one cinema over a business-day range. Its fields
 * match GetGoodSalesDetailsRequest; only the endpoint differs.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System;

namespace SolnoVo.Modules.DataService.Request.More
{
    /// <summary>
    /// 获取销售状态
    /// </summary>
    public class GetSalesStatusRequest : RequestBase
    {
        public GetSalesStatusRequest()
        {
            // Both times are DateTime structs, so one left unset is DateTime.MinValue rather than
            // null.
            Api = ApiName.YKSE_SOLNOVO_RPT_INCOME_OPERATING;
        }

        /// <summary>
        /// 淘宝影院ID
        /// </summary>
        [JsonProperty("cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 业务日开始时间
        /// </summary>
        [JsonProperty("beginTime")]
        public DateTime BeginTime { get; set; }

        /// <summary>
        /// 业务日结束时间
        /// </summary>
        [JsonProperty("endTime")]
        public DateTime EndTime { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        [JsonProperty("operatorUserId")]
        public string OperatorUserId { get; set; }
    }
}
