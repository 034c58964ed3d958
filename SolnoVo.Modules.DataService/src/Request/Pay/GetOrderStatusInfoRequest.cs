/*
 * Gets an order's status from the id of an outside payment order, scoped by cinema and order
 * category.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    /// <summary>
    /// 获取订单状态请求
    /// </summary>
    internal class GetOrderStatusInfoRequest : RequestBase
    {
        /// <summary>
        /// OrderCategory is an int here, so an unset category holds 0; GetOrderInfoByOutIdRequest
        /// sends the same key as a string.
        /// </summary>
        public GetOrderStatusInfoRequest()
        {
            this.Api = ApiName.YKSE_SOLNOVO_ORDER_GETORDERSTATUSINFO;
        }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 外服支付订单的Id
        /// </summary>
        [JsonProperty(PropertyName = "outId")]
        public string OutId { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        [JsonProperty(PropertyName = "orderCategory")]
        public int OrderCategory { get; set; }

    }
}
