/*
 * Shapes a mixed order that carries screenings and goods in one submission. The constructor sets
 * the inherited Api to ApiName.YKSE_SOLNOVO_ORDER_SUBMITMIXORDER. The static using of
 * SubmitOrderRequest makes ScheduleList use SubmitOrderRequest.Schedule, and GoodsList reuses
 * SubmitGoodsOrderRequest.Good, so this payload follows any change to those nested types.
 * PromotionInfo, declared here, is also the promotion type of SubmitOrderRequest and
 * SubmitGoodsOrderRequest, so edits to it change all three orders.
 */
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;
using static SolnoVo.Modules.DataService.Request.Pay.SubmitOrderRequest;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    /// <summary>
    /// 混合购票下单
    /// </summary>
    internal class SubmitMixOrderRequest : RequestBase
    {
        /// <summary>
        /// Binding Api in the constructor means the mix order needs no setup beyond filling its
        /// data fields.
        /// </summary>
        public SubmitMixOrderRequest()
        {
            // Following the ordering rule written on PromotionInfo.SortNum, entries sent in the
            // order A with SortNum 2, B with 1 and C with 1 end up ordered B, C, A. Ties keep
            // their list position. DiscountAmount is decimal, while OrderPrice and PayAmount on
            // the order are int.
            Api = ApiName.YKSE_SOLNOVO_ORDER_SUBMITMIXORDER;
        }

        /// <summary>
        /// 影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 外部订单号
        /// </summary>
        [JsonProperty(PropertyName = "outOrderId")]
        public string OutOrderId { get; set; }

        /// <summary>
        /// 租户编码
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        /// <summary>
        /// 订单总价
        /// </summary>
        [JsonProperty(PropertyName = "orderPrice")]
        public int OrderPrice { get; set; }

        /// <summary>
        /// 支付总价
        /// </summary>
        [JsonProperty(PropertyName = "payAmount")]
        public int PayAmount { get; set; }

        /// <summary>
        /// 操作员Id
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        [JsonProperty(PropertyName = "orderType")]
        public int OrderType { get; set; }

        /// <summary>
        /// Workstation id and name use the same lower-case keys as the goods and ticket order
        /// requests.
        /// </summary>
        [JsonProperty(PropertyName = "workstationId")]
        public string WorkstationId { get; set; }

        /// <summary>
        /// Both workstation fields are plain strings and stay null when unset. OrderType is an int
        /// and stays 0 when unset, and it appears here and in SubmitGoodsOrderRequest but not in
        /// SubmitOrderRequest.
        /// </summary>
        [JsonProperty(PropertyName = "workstationName")]
        public string WorkstationName { get; set; }

        /// <summary>
        /// <para>支付方式列表 </para>
        /// <para>金额和支付方式要对应</para>
        /// </summary>
        [JsonProperty(PropertyName = "paymentList")]
        public List<PaymentWay> PaymentList { get; set; }

        /// <summary>
        /// 排期列表
        /// </summary>
        [JsonProperty(PropertyName = "scheduleList")]
        public List<Schedule> ScheduleList { get; set; }

        /// <summary>
        /// 商品列表
        /// </summary>
        [JsonProperty(PropertyName = "goodsList")]
        public List<SubmitGoodsOrderRequest.Good> GoodsList { get; set; }

        /// <summary>
        /// 优惠信息List
        /// </summary>
        [JsonProperty(PropertyName = "promotionList")]
        public List<PromotionInfo> PromotionList { get; set; }

        /// <summary>
        /// 会员手机号
        /// </summary>
        [JsonProperty(PropertyName = "mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// 优惠信息
        /// </summary>
        public class PromotionInfo
        {
            /// <summary>
            /// 实际优惠，支持小数点后1位
            /// </summary>
            [JsonProperty(PropertyName = "discountAmount")]
            public decimal DiscountAmount { get; set; }

            /// <summary>
            /// 优惠编码
            /// </summary>
            [JsonProperty(PropertyName = "promotionCode")]
            public string PromotionCode { get; set; }

            /// <summary>
            /// 优惠类型
            /// </summary>
            [JsonProperty(PropertyName = "promotionType")]
            public string PromotionType { get; set; }

            /// <summary>
            /// 优惠叠加顺序
            /// 按sortNum从小到大排序，sortNum相同的，按接收到的列表顺序排序
            /// </summary>
            [JsonProperty(PropertyName = "sortNum")]
            public int SortNum { get; set; }

            /// <summary>
            /// 请求优惠时返回的token(会员卡优惠可用时返回)
            /// </summary>
            [JsonProperty(PropertyName = "token")]
            public string Token { get; set; }
        }

    }
}
