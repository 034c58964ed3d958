/*
 * Describes a coupon giveaway activity: code, name, intro, activity and promotion types, auditing
 * user, business and channel types, start and end times and status. It also lists the coupons it
 * hands out, each with a template code, a count as a number and as text, and a display name.
 */
using System;
using System.Collections.Generic;

namespace SolnoVo.Contract.Models.More
{
    public class FreeCouponActivityModel
    {
        public string ActivityCode { get; set; }
        public string ActivityIntro { get; set; }
        public string ActivityName { get; set; }
        public string ActivityType { get; set; }
        public string AuditUser { get; set; }
        public string BizType { get; set; }
        public string ChannelType { get; set; }
        public DateTime EndTime { get; set; }
        public string PromoType { get; set; }
        public DateTime StartTime { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// Not created by this class, so it stays null until assigned.
        /// </summary>
        public List<Coupon> CouponList { get; set; }

        public class Coupon
        {
            public string ActivityId { get; set; }
            public int Count { get; set; }
            public string CountStr { get; set; }
            public string ShowName { get; set; }
            public string TemplateCode { get; set; }
        }
    }
}
