/*
 * One free-coupon activity as read from the service: its codes, name, intro, type strings, audit
 * user, status, start and end times, and the coupons it gives out. Each Coupon carries its count
 * twice, as the int Count and as the string CountStr, both read independently from the JSON.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.More
{
    class GetFreeCouponActivityListResponse
    {
        [JsonProperty(PropertyName = "activity_code")]
        public string ActivityCode { get; set; }

        [JsonProperty(PropertyName = "activity_intro")]
        public string ActivityIntro { get; set; }

        [JsonProperty(PropertyName = "activity_name")]
        public string ActivityName { get; set; }

        [JsonProperty(PropertyName = "activity_type")]
        public string ActivityType { get; set; }

        [JsonProperty(PropertyName = "audit_user")]
        public string AuditUser { get; set; }

        [JsonProperty(PropertyName = "biz_type")]
        public string BizType { get; set; }

        [JsonProperty(PropertyName = "channel_type")]
        public string ChannelType { get; set; }

        /// <summary>
        /// Start and end times are non-nullable DateTime, so an omitted one reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [JsonProperty(PropertyName = "activity_end_time")]
        public DateTime ActivityEndTime { get; set; }

        [JsonProperty(PropertyName = "promo_type")]
        public string PromoType { get; set; }

        [JsonProperty(PropertyName = "activity_start_time")]
        public DateTime ActivityStartTime { get; set; }

        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }

        /// <summary>
        /// Stays null when the JSON has no coupon_list, so callers iterating it need a null check.
        /// </summary>
        [JsonProperty(PropertyName = "coupon_list")]
        public List<Coupon> CouponList { get; set; }

        public class Coupon
        {
            [JsonProperty(PropertyName = "activity_id")]
            public string ActivityId { get; set; }
            [JsonProperty(PropertyName = "count")]
            public int Count { get; set; }
            [JsonProperty(PropertyName = "count_str")]
            public string CountStr { get; set; }
            [JsonProperty(PropertyName = "show_name")]
            public string ShowName { get; set; }
            [JsonProperty(PropertyName = "template_code")]
            public string TemplateCode { get; set; }
        }
    }
}
