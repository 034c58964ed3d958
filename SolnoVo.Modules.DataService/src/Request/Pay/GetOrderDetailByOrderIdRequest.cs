/*
 * Fetches the detail of one business order by cinema, order id and order category.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    /// <summary>
    /// OrderCategory is an int, so an unset category holds 0 and any value goes out as a JSON
    /// number rather than a string.
    /// </summary>
    public class GetOrderDetailByOrderIdRequest:RequestBase
    {
        public GetOrderDetailByOrderIdRequest()
        {
            this.Api = ApiName.YKSE_SOLNOVO_ORDER_GETORDERDETAILBYORDERID;
        }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 业务订单Id
        /// </summary>
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        [JsonProperty(PropertyName = "orderCategory")]
        public int OrderCategory { get; set; }
    }
}
