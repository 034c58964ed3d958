/*
 * Describes a coupon order submission as a JSON-serializable request. The constructor sets the
 * inherited Api to ApiName.YKSE_SOLNOVO_ORDER_SUBMITCOUPONORDER, and the caller fills the
 * order-level identifiers plus a list of Coupon entries. Each Coupon carries a template code, a
 * count, a merchandise id and its own payment list. Unlike the goods, mix and ticket order
 * requests in this folder, payments are attached to each coupon entry rather than to the whole
 * order.
 */
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    #region 提交卡券订单请求对象
    /// <summary>
    /// 提交卡券订单请求对象
    /// </summary>
    public class SubmitCouponOrderRequest : RequestBase
    {
        public SubmitCouponOrderRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_ORDER_SUBMITCOUPONORDER;
        }

        /// <summary>
        /// 影院LinkId
        /// </summary>
        [JsonProperty("cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        [JsonProperty("outOrderId")]
        public string OutOrderId { get; set; }

        [JsonProperty("operatorUserId")]
        public string OperatorUserId { get; set; }

        [JsonProperty("workstationId")]
        public string WorkstationId { get; set; }

        /// <summary>
        /// Entries are written in list order as objects inside the couponList array, so the
        /// position of each Coupon is kept on the wire.
        /// </summary>
        [JsonProperty("couponList")]
        public List<Coupon> CouponList { get; set; }
        /// <summary>
        /// Coupon is one line of the coupon order. It is nested, so other code refers to it as
        /// SubmitCouponOrderRequest.Coupon.
        /// </summary>
        public class Coupon
        {
            [JsonProperty("templateCode")]
            public string TemplateCode { get; set; }

            /// <summary>
            /// CouponCount is an int, so it holds 0 when the caller never sets it.
            /// </summary>
            [JsonProperty("couponCount")]
            public int CouponCount { get; set; }

            /// <summary>
            /// 商品Id
            /// </summary>
            [JsonProperty(PropertyName = "merchandiseId")]
            public string MerchandiseId { get; set; }

            [JsonProperty(PropertyName = "paymentList")]
            /// <summary>
            /// 支付方式列表 支付方式和优惠券列表对于的坑位顺序要一致
            /// </summary>
            public List<PaymentWay> PaymentList { get; set; }
        }

        /// <summary>
        /// 优惠信息
        /// </summary>
        public class Promotion
        {
            [JsonProperty("promotionTypeEnum")]
            public string PromotionTypeEnum { get; set; }

            [JsonProperty("promotionCode")]
            public string PromotionCode { get; set; }

            [JsonProperty("accountId")]
            public string AccountId { get; set; }

            [JsonProperty("memberCardNo")]
            public string MemberCardNo { get; set; }

            /// <summary>
            /// PointCount is an int and stays 0 when unset, while the other Promotion fields are
            /// strings that stay null.
            /// </summary>
            [JsonProperty("pointCount")]
            public int PointCount { get; set; }

            [JsonProperty("token")]
            public string Token { get; set; }
        }
    }
    #endregion
}
