/*
 * Resubmits one back-entry sale application, named by its application number, for a cinema and
 * operator.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 补录销售申请重新提交接口
    /// </summary>
    internal class ResendPastSaleApplyRequest : RequestBase
    {
        public ResendPastSaleApplyRequest()
        {
            // Only three strings are sent. The application number identifies the earlier
            // application, and none of the sale details from PastSaleRequest are repeated.
            Api = ApiName.YKSE_SOLNOVO_ORDER_RESENDPASTSALEAPPLY;
        }
        /// <summary>
        /// 购票方影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 补录销售申请单号
        /// </summary>
        [JsonProperty(PropertyName = "pastSaleApplyNo")]
        public string PastSaleApplyNo { get; set; }

        /// <summary>
        /// 操作人id
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }
    }
}
