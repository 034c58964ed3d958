/*
 * Previews an order by cinema and order id, and also sends the operator's user id.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    /// <summary>
    /// 订单预览请求
    /// </summary>
    internal class GetOrderInfoByOrderNoRequest : RequestBase
    {
        /// <summary>
        /// All three fields are strings that stay null until set; the operator key here is
        /// "operatorUserId", not the "operator" key used by the card requests.
        /// </summary>
        public GetOrderInfoByOrderNoRequest()
        {
            this.Api = ApiName.YKSE_SOLNOVO_ORDER_GETORDERINFOBYORDERNO;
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

        /// <summary>
        /// 操作人
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }

    }
}
