/*
 * Order looked up by an outside id: returns the card number, the order's own id and its status,
 * all as strings.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Pay
{
    class GetOrderInfoByOutIdResponse
    {
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }

        [JsonProperty(PropertyName = "orderStatus")]
        public string OrderStatus { get; set; }

        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }
    }
}
