/*
 * Request body for per-item goods sales at one cinema over a business-day range, with the
 * operator's user id.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System;

namespace SolnoVo.Modules.DataService.Request.More
{
    /// <summary>
    /// 获取单品销售详情
    /// </summary>
    public class GetGoodSalesDetailsRequest : RequestBase
    {
        public GetGoodSalesDetailsRequest()
        {
            // BeginTime and EndTime are DateTime values, so they are never null; one left unset
            // holds DateTime.MinValue and is serialized as that date.
            Api = ApiName.YKSE_SOLNOVO_RPT_GOODS_SALE;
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
