/*
 * Reply holding only an order's status, kept as a raw string.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Pay
{
    class GetOrderDetailByOrderIdResponse
    {
        [JsonProperty(PropertyName = "orderStatus")]
        public string OrderStatus { get; set; }
    }
}
