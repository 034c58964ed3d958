/*
 * Confirms a seat-held refund of a top-up order, sending the cinema, the lease code and the order
 * id.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    /// <summary>
    /// 占座-退充值确认订单请求体
    /// </summary>
    public class ConfirmRefundChargeOrderRequest : RequestBase
    {
        public ConfirmRefundChargeOrderRequest()
        {
            // The refund endpoint is the only thing separating this class from
            // ConfirmChargeOrderRequest, so the right type must be chosen at the call site.
            this.Api = ApiName.YKSE_SOLNOVO_CARD_CONFIRMREFUNDCHARGEORDER;
        }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 顶权码
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }
    }
}
