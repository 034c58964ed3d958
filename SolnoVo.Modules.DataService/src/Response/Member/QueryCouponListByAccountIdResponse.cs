/*
 * One coupon of an account as read from the service, with display names for its template, type,
 * product and state, and its validity window.
 */
using Newtonsoft.Json;
using System;

namespace SolnoVo.Modules.DataService.Response.Member
{
    class QueryCouponListByAccountIdResponse
    {
        [JsonProperty(PropertyName = "templateName")]
        public string TemplateName { get; set; }

        [JsonProperty(PropertyName = "templateTypeName")]
        public string TemplateTypeName { get; set; }

        [JsonProperty(PropertyName = "productTypeName")]
        public string ProductTypeName { get; set; }

        /// <summary>
        /// Non-nullable DateTime, so an omitted time reads as DateTime.MinValue.
        /// </summary>
        [JsonProperty(PropertyName = "startTime")]
        public DateTime StartTime { get; set; }

        [JsonProperty(PropertyName = "endTime")]
        public DateTime EndTime { get; set; }

        [JsonProperty(PropertyName = "stateName")]
        public string StateName { get; set; }
    }
}
