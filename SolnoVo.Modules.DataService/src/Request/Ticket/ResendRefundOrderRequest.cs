/*
 * Resubmits a refund application by its application number, for one cinema and operator.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 退票申请重新提交接口
    /// </summary>
    internal class ResendRefundOrderRequest : RequestBase
    {
        public ResendRefundOrderRequest()
        {
            // The refund details from RefundOrderRequest are not repeated. RefundApplyNo alone
            // ties this call to the earlier application.
            Api = ApiName.YKSE_SOLNOVO_ORDER_RESENDREFUNDORDERAPPLY;
        }

        /// <summary>
        /// 购票方影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 退票申请单号
        /// </summary>
        [JsonProperty(PropertyName = "refundApplyNo")]
        public string RefundApplyNo { get; set; }

        /// <summary>
        /// 操作人id
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }
    }
}
