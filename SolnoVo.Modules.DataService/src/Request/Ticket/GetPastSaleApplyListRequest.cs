/*
 * Describes a filtered query for one cinema's back-entry sale applications, by apply-date range,
 * audit status and operator. The constructor binds the request to its API, and each property maps
 * to a lower-camel JSON name.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 获取补录销售申请列表
    /// </summary>
    internal class GetPastSaleApplyListRequest : RequestBase
    {
        public GetPastSaleApplyListRequest()
        {
            // ApplyDateFrom and ApplyDateTo are DateTime values, so they are never null; an unset
            // one holds DateTime.MinValue. ApplyStatus stays a string, so the codes "0", "1" and
            // "2" go out as text.
            Api = ApiName.YKSE_SOLNOVO_ORDER_GETPASTSALEAPPLY;
        }
        /// <summary>
        /// 购票方影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 申请开始日期
        /// </summary>
        [JsonProperty(PropertyName = "applyDateFrom")]
        public DateTime ApplyDateFrom { get; set; }

        /// <summary>
        /// 申请结束日期
        /// </summary>
        [JsonProperty(PropertyName = "applyDateTo")]
        public DateTime ApplyDateTo { get; set; }

        /// <summary>
        /// 审核状态 0未审核 1审核通过 2审核不通过
        /// </summary>
        [JsonProperty(PropertyName = "applyStatus")]
        public string ApplyStatus { get; set; }

        /// <summary>
        /// 操作人id
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }
    }
}
