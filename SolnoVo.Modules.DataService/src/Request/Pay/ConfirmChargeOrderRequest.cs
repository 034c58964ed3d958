/*
 * Confirms a seat-held top-up order; it carries the cinema, the lease code and the order id.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    /// <summary>
    /// 占座-充值确认订单请求体
    /// </summary>
    public class ConfirmChargeOrderRequest:RequestBase
    {
        public ConfirmChargeOrderRequest()
        {
            // Holds the same three fields as ConfirmRefundChargeOrderRequest and
            // ConfirmSaleOrderRequest; only this Api constant tells the three apart.
            this.Api = ApiName.YKSE_SOLNOVO_CARD_CONFIRMCHARGEORDER;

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
