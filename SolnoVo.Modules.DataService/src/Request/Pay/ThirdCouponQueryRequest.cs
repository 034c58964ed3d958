/*
 * Collects the inputs for a coupon-availability query: cinema, schedule, lease code, a through
 * flag, and lists of schedules and goods for promotion calculation. The static using of
 * PromoCalculateRequest brings its nested types into scope, and the goods list names
 * PromoCalculateRequest.Good explicitly.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;
using static SolnoVo.Modules.DataService.Request.Pay.PromoCalculateRequest;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    #region 锁定座位后查询优惠券可用明细请求对象
    /// <summary>
    /// 锁定座位后查询优惠券可用明细请求对象
    /// </summary>
    class ThirdCouponQueryRequest : RequestBase
    {
        /// <summary>
        /// The constructor sets the inherited Api to ApiName.YKSE_SOLNOVO_THIRDCOUPONQUERY.
        /// </summary>
        public ThirdCouponQueryRequest()
        {
            // ThroughFlag is a string here, "0" or "1" by its own comment, not the bool used in
            // SubmitOrderRequest.Schedule.
            Api = ApiName.YKSE_SOLNOVO_THIRDCOUPONQUERY;
        }

        /// <summary>
        /// 影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 排期id
        /// </summary>
        [JsonProperty(PropertyName = "scheduleId")]
        public string ScheduleId { get; set; }

        /// <summary>
        /// 租户编码
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        /// <summary>
        /// <para>直通车标识</para>
        /// <para>0 -> 非直通车</para>
        /// <para>1 -> 直通车</para>
        /// </summary>
        [JsonProperty(PropertyName = "throughFlag")]
        public string ThroughFlag { get; set; }

        /// <summary>
        /// 支付计算优惠---排期列表
        /// </summary>
        [JsonProperty(PropertyName = "pcpScheduleRequests")]
        public List<Schedule> PcpScheduleRequests { get; set; }

        /// <summary>
        /// 支付计算优惠---商品列表
        /// </summary>
        [JsonProperty(PropertyName = "pcpGoodsRequests")]
        public List<PromoCalculateRequest.Good> PcpGoodsRequests { get; set; }
    }
    #endregion
}
