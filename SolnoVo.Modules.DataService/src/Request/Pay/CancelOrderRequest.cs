/*
 * Voids a transaction order, given its cinema and its order id as two strings.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    /// <summary>
    /// 作废交易订单接口
    /// </summary>
    internal  class CancelOrderRequest:RequestBase
    {
        /// <summary>
        /// The class is internal, so only code in this assembly can build it; the constructor fixes
        /// the cancel endpoint.
        /// </summary>
        public CancelOrderRequest()
        {
            this.Api = ApiName.YKSE_SOLNOVO_ORDER_CANCELORDER;
        }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 订单Id
        /// </summary>
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

    }
}
