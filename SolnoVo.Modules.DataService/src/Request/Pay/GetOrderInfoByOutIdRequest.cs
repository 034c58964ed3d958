/*
 * Looks up an order's status by the caller's own outside order id, within a cinema and an order
 * category.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    /// <summary>
    /// 通过(自定义)订单号查询该订单状态
    /// </summary>
    public class GetOrderInfoByOutIdRequest : RequestBase
    {
        /// <summary>
        /// OrderCaregory is a string mapped to "orderCategory", so its value is sent quoted,
        /// whereas GetOrderDetailByOrderIdRequest sends that key as an int.
        /// </summary>
        public GetOrderInfoByOutIdRequest()
        {
            this.Api = ApiName.YKSE_SOLNOVO_ORDER_GETORDERINFOBYOUTID;
        }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty("cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        [JsonProperty("orderCategory")]
        public string OrderCaregory { get; set; }

        /// <summary>
        /// 外部订单ID
        /// </summary>
        [JsonProperty("outId")]
        public string OutId { get; set; }
        

    }
}
