/*
 * Shapes a seat-selection ticket order. The constructor sets the inherited Api to
 * ApiName.YKSE_SOLNOVO_ORDER_SUBMITORDER, and the caller fills order totals, operator and
 * workstation data, payments, promotions of type SubmitMixOrderRequest.PromotionInfo and a
 * ScheduleList. Each Schedule names a screening by id and key, carries a LockOrderId and lists one
 * Seat per ticket with its price parts. SubmitMixOrderRequest reaches Schedule through a static
 * using, and SubmitScheduleOrderRequest derives from this class, so field changes here spread to
 * both.
 */
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    /// <summary>
    /// 选座购票下单
    /// </summary>
    internal class SubmitOrderRequest : RequestBase
    {
        /// <summary>
        /// A derived constructor runs after this one, so SubmitScheduleOrderRequest replaces the
        /// Api value set here. An instance of this class itself keeps
        /// ApiName.YKSE_SOLNOVO_ORDER_SUBMITORDER.
        /// </summary>
        public SubmitOrderRequest()
        {
            // Seat.ChangePrice is decimal, while TicketTypePrice, AreaTypeFee and ServiceFee are
            // int. Schedule.ThroughFlag is a bool, whereas the seat lock and query requests send
            // throughFlag as a string, so values copied between them need converting.
            Api = ApiName.YKSE_SOLNOVO_ORDER_SUBMITORDER;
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
        /// These keys match SubmitGoodsOrderRequest and SubmitMixOrderRequest, so the same
        /// workstation values can fill any of the three order requests.
        /// </summary>
        [JsonProperty(PropertyName = "workstationId")]
        public string WorkstationId { get; set; }

        /// <summary>
        /// Unset OrderPrice and PayAmount stay 0, unset lists stay null, and an unset
        /// Schedule.ThroughFlag stays false. Unlike the goods and mix orders, this type has no
        /// OrderType field; a subclass that needs one must add it, as SubmitScheduleOrderRequest
        /// does with TicketTypeId.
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
        /// 优惠信息List
        /// </summary>
        [JsonProperty(PropertyName = "promotionList")]
        public List<SubmitMixOrderRequest.PromotionInfo> PromotionList { get; set; }

        /// <summary>
        /// 会员手机号
        /// </summary>
        [JsonProperty(PropertyName = "mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// 排期定义
        /// </summary>
        public class Schedule
        {
            /// <summary>
            /// 排期id
            /// </summary>
            [JsonProperty(PropertyName = "scheduleId")]
            public string ScheduleId { get; set; }

            /// <summary>
            /// 排期key
            /// </summary>
            [JsonProperty(PropertyName = "scheduleKey")]
            public string ScheduleKey { get; set; }

            /// <summary>
            /// 锁定订单Id(锁定座位后返回的订单Id)
            /// </summary>
            [JsonProperty(PropertyName = "lockOrderId")]
            public string LockOrderId { get; set; }

            /// <summary>
            /// <para>直通车标识</para>
            /// <para>false -> 非直通车排期(默认)</para>
            /// <para>true -> 直通车排期</para>
            /// </summary>
            [JsonProperty(PropertyName = "throughFlag")]
            public bool ThroughFlag { get; set; }

            /// <summary>
            /// 票列表
            /// </summary>
            [JsonProperty(PropertyName = "ticketList")]
            public List<Seat> TicketList { get; set; }

            /// <summary>
            /// <para>座位定义</para>
            /// 座位编码
            /// 活动编码
            /// 特殊票类型Id
            /// 特殊票类型名称
            /// 特殊票类型价格
            /// 区域费用
            /// 服务费
            /// 差价
            /// 商品Id
            /// 价格体系Id从排期接口获取
            /// </summary>
            public class Seat
            {
                /// <summary>
                /// 价格体系Id
                /// </summary>
                [JsonProperty(PropertyName = "areaTypeId")]
                public string AreaTypeId { get; set; }

                /// <summary>
                /// 座位编码
                /// </summary>
                [JsonProperty(PropertyName = "seatCode")]
                public string SeatCode { get; set; }

                /// <summary>
                /// 活动编码
                /// </summary>
                [JsonProperty(PropertyName = "activityCode")]
                public string ActivityCode { get; set; }

                /// <summary>
                /// 特殊票类型Id
                /// </summary>
                [JsonProperty(PropertyName = "ticketTypeId")]
                public string TicketTypeId { get; set; }

                /// <summary>
                /// 特殊票类型名称
                /// </summary>
                [JsonProperty(PropertyName = "ticketTypeName")]
                public string TicketTypeName { get; set; }

                /// <summary>
                /// 会员座位价格
                /// </summary>
                [JsonProperty(PropertyName = "ticketTypePrice")]
                public int TicketTypePrice { get; set; }

                /// <summary>
                /// 区域费用
                /// </summary>
                [JsonProperty(PropertyName = "areaTypeFee")]
                public int AreaTypeFee { get; set; }

                /// <summary>
                /// 影院服务费
                /// </summary>
                [JsonProperty(PropertyName = "serviceFee")]
                public int ServiceFee { get; set; }

                /// <summary>
                /// 差价
                /// </summary>
                [JsonProperty(PropertyName = "changePrice")]
                public decimal ChangePrice { get; set; }

                /// <summary>
                /// 商品id
                /// </summary>
                [JsonProperty(PropertyName = "merchandiseId")]
                public string MerchandiseId { get; set; }
            }
        }
    }
}
