using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    class SubmitMembershipFeeOrderResponse
    {
        [JsonProperty(PropertyName = "channelCode")]
        public string ChannelCode { get; set; }

        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        [JsonProperty(PropertyName = "orderStatus")]
        public string OrderStatus { get; set; }

        [JsonProperty(PropertyName = "payCode")]
        public string PayCode { get; set; }

        [JsonProperty(PropertyName = "effectiveDate")]
        public string EffectiveDate { get; set; }
    }
}
