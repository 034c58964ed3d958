/*
 * Request body for the free coupon activity list of one cinema, filtered by promotion type and
 * channel type.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.More
{
    class GetFreeCouponActivityListRequest : RequestBase
    {
        public GetFreeCouponActivityListRequest()
        {
            // Unlike the other requests, this one takes its endpoint from the TAOBAO group of
            // ApiName and uses snake_case JSON keys such as cinema_link_id.
            this.Api = ApiName.TAOBAO_SOLNOVO_MARKETING_GETFREECOUPONACTIVITYLIST;
        }
        /// <summary>
        /// 淘宝影院ID
        /// </summary>
        [JsonProperty("cinema_link_id")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 活动类型
        /// </summary>
        [JsonProperty("prom_type")]
        public string PromType { get; set; }

        /// <summary>
        /// 渠道类型
        /// </summary>
        [JsonProperty("channel_type")]
        public string ChannelType { get; set; }
    }
}
