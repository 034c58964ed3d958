/*
 * Confirms a seat-held consumption order with the cinema, the lease code and the order id.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    /// <summary>
    /// 占座-消费确认订单请求体
    /// </summary>
    public class ConfirmSaleOrderRequest:RequestBase
    {
        public ConfirmSaleOrderRequest()
        {
            // Choosing this type rather than the top-up or refund variants is what selects the
            // sale confirmation endpoint; otherwise the JSON bodies of the three are identical.
            this.Api = ApiName.YKSE_SOLNOVO_CARD_CONFIRMSALEORDER;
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
        /// 订单Id
        /// </summary>
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }
    }
}
