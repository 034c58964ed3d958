/*
 * Submits an order that issues free coupons under an activity to a member, identified by account
 * id, mobile and name, with the operator and workstation recorded. Its JSON keys are snake_case,
 * such as "cinema_link_id" and "out_order_id", unlike the camelCase keys of the other requests
 * here.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.More
{
    /// <summary>
    /// Internal to the assembly; the only non-string field is CouponIssueType, an int that holds 0
    /// when not set.
    /// </summary>
    internal class SubmitFreeCouponOrderRequest : RequestBase
    {
        public SubmitFreeCouponOrderRequest()
        {
            // Binds to ApiName.TAOBAO_SOLNOVO_ORDER_SUBMITFREECOUPONORDER at construction, so the
            // caller fills only the order fields.
            this.Api = ApiName.TAOBAO_SOLNOVO_ORDER_SUBMITFREECOUPONORDER;
        }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinema_link_id")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 外部订单号 
        /// </summary>
        [JsonProperty(PropertyName = "out_order_id")]
        public string OutOrderId { get; set; }

        /// <summary>
        /// 活动编号
        /// </summary>
        [JsonProperty(PropertyName = "activity_code")]
        public string ActivityCode { get; set; }

        /// <summary>
        /// 券发放方式
        /// </summary>
        [JsonProperty(PropertyName = "coupon_issue_type")]
        public int CouponIssueType { get; set; }

        /// <summary>
        /// 会员账户Id 
        /// </summary>
        [JsonProperty(PropertyName = "account_id")]
        public string AccountId { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        [JsonProperty(PropertyName = "mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        [JsonProperty(PropertyName = "username")]
        public string Username { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        [JsonProperty(PropertyName = "operator_user_id")]
        public string OperatorUserId { get; set; }

        /// <summary>
        /// 终端编号
        /// </summary>
        [JsonProperty(PropertyName = "workstation_id")]
        public string WorkstationId { get; set; }

    }
}
