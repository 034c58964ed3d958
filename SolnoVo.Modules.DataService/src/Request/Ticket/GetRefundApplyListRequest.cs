/*
 * Asks for a list of refund applications, filtered by cinema, a show-date range, hall, apply
 * status and operator. The constructor sets the inherited Api to
 * ApiName.YKSE_SOLNOVO_ORDER_GETAPPLIEDREFUNDORDERLIST.
 */
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 拉取退款申请列表(2.2-重新上线)
    /// </summary>
    class GetRefundApplyListRequest : RequestBase
    {
        /// <summary>
        /// The date-range keys are showDateFrom and showDataTo, exactly as written in the
        /// attributes.
        /// </summary>
        public GetRefundApplyListRequest()
        {
            // ShowDateFrom and ShowDataTo are non-nullable DateTime, so unset values are
            // DateTime.MinValue rather than null and are still part of the object. HallCode and
            // ApplyStatus are strings that stay null when unset.
            Api = ApiName.YKSE_SOLNOVO_ORDER_GETAPPLIEDREFUNDORDERLIST;
        }

        /// <summary>
        /// 影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { set; get; }


        /// <summary>
        /// 放映时间 开始
        /// </summary>
        [JsonProperty(PropertyName = "showDateFrom")]
        public DateTime ShowDateFrom { get; set; }

        /// <summary>
        /// 放映时间 结束
        /// </summary>
        [JsonProperty(PropertyName = "showDataTo")]
        public DateTime ShowDataTo { set; get; }

        /// <summary>
        /// 影厅Id
        /// </summary>
        [JsonProperty(PropertyName = "hallCode")]
        public string HallCode { set; get; }

        /// <summary>
        /// 申请状态
        /// </summary>
        [JsonProperty(PropertyName = "applyStatus")]
        public string ApplyStatus { set; get; }
        /// <summary>
        /// 操作员id
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { set; get; }
    }
}
