/*
 * Builds the body of a goods sale order. The constructor sets the inherited Api to
 * ApiName.YKSE_SOLNOVO_ORDER_SUBMITGOODSORDER, and the caller fills order totals, operator and
 * workstation data, promotions, payments and a list of Good items; each Good may hold Package
 * entries for its bundled contents. The static using of SubmitMixOrderRequest lets the bare
 * PromotionInfo resolve to SubmitMixOrderRequest.PromotionInfo, so both orders send the same
 * promotion shape. SubmitMixOrderRequest reuses Good for its own goods list, so changes to Good or
 * Package alter both payloads.
 */
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;
using static SolnoVo.Modules.DataService.Request.Pay.SubmitMixOrderRequest;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    /// <summary>
    /// 商品售卖下单
    /// </summary>
    internal class SubmitGoodsOrderRequest : RequestBase
    {
        /// <summary>
        /// Creating the object is enough to bind it to its Api value, and no other member of this
        /// type touches Api.
        /// </summary>
        public SubmitGoodsOrderRequest()
        {
            // All money fields on this type (OrderPrice, PayAmount, ItemPrice, ChangePrice,
            // GroupPrice and ExtraMoney) are int, whereas PromotionInfo.DiscountAmount is decimal.
            // Values moved between them need an explicit conversion.
            // SubmitOrderRequest.Schedule.Seat.ChangePrice is also decimal, even though it shares
            // the changePrice key with Good.ChangePrice here.
            Api = ApiName.YKSE_SOLNOVO_ORDER_SUBMITGOODSORDER;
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
        /// 支付总价（使用优惠后总价）
        /// </summary>
        [JsonProperty(PropertyName = "payAmount")]
        public int PayAmount { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        [JsonProperty(PropertyName = "orderType")]
        public int OrderType { get; set; }

        /// <summary>
        /// 操作员Id
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }


        /// <summary>
        /// The keys are workstationId and workstationName with a lower-case s, the same as in
        /// SubmitOrderRequest and SubmitMixOrderRequest. One workstation source can therefore fill
        /// all three order types. QueryMerchandiseInfoRequest spells its key workStationId, so its
        /// mapping differs.
        /// </summary>
        [JsonProperty(PropertyName = "workstationId")]
        public string WorkstationId { get; set; }

        /// <summary>
        /// Fields left unset keep their C# defaults: strings and lists are null, ints are 0, and
        /// Good.DiscountFlag is false. A Good built without touching DiscountFlag therefore carries
        /// the false value, which its own comment reads as discount not usable. OrderType is an int
        /// whose meaning is not defined in this type.
        /// </summary>
        [JsonProperty(PropertyName = "workstationName")]
        public string WorkstationName { get; set; }

        /// <summary>
        /// 优惠信息List
        /// </summary>
        [JsonProperty(PropertyName = "promotionList")]
        public List<PromotionInfo> PromotionList { get; set; }

        /// <summary>
        /// <para>支付方式列表 </para>
        /// <para>金额和支付方式要对应</para>
        /// </summary>
        [JsonProperty(PropertyName = "paymentList")]
        public List<PaymentWay> PaymentList { get; set; }

        /// <summary>
        /// 商品列表
        /// </summary>
        [JsonProperty(PropertyName = "goodsList")]
        public List<Good> GoodsList { get; set; }

        /// <summary>
        /// 会员手机号
        /// </summary>
        [JsonProperty(PropertyName = "mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// 商品定义
        /// </summary>
        public class Good
        {
            /// <summary>
            /// 商品节目编码(ACS 影票产品编码)
            /// </summary>
            [JsonProperty(PropertyName = "itemCode")]
            public string ItemCode { get; set; }

            /// <summary>
            /// 活动编码
            /// </summary>
            [JsonProperty(PropertyName = "activityCode")]
            public string ActivityCode { get; set; }

            /// <summary>
            /// <para>优惠可用标志</para>
            /// <para>false：优惠不可用</para>
            /// <para>true：优惠可用 </para>
            /// </summary>
            [JsonProperty(PropertyName = "discountFlag")]
            public bool DiscountFlag { get; set; }

            /// <summary>
            /// 商品名称
            /// </summary>
            [JsonProperty(PropertyName = "itemName")]
            public string ItemName { get; set; }

            /// <summary>
            /// 商品单价
            /// </summary>
            [JsonProperty(PropertyName = "itemPrice")]
            public int ItemPrice { get; set; }

            /// <summary>
            /// 商品类型编码
            /// </summary>
            [JsonProperty(PropertyName = "itemTypeCode")]
            public string ItemTypeCode { get; set; }

            /// <summary>
            /// 商品数量
            /// </summary>
            [JsonProperty(PropertyName = "itemCount")]
            public int ItemCount { get; set; }

            /// <summary>
            /// 商品Id
            /// </summary>
            [JsonProperty(PropertyName = "merchandiseId")]
            public string MerchandiseId { get; set; }

            /// <summary>
            /// 差价，
            /// </summary>
            [JsonProperty(PropertyName = "changePrice")]
            public int ChangePrice { get; set; }

            /// <summary>
            /// 商品打包信息(下单时,套餐类型的商品不能为空)
            /// </summary>
            [JsonProperty(PropertyName = "packageItems")]
            public List<Package> PackageItems { get; set; }

            /// <summary>
            /// 组合商品定义
            /// </summary>
            public class Package
            {
                /// <summary>
                /// 分类组id
                /// </summary>
                [JsonProperty(PropertyName = "groupId")]
                public string GroupId { get; set; }

                /// <summary>
                /// 分类组名称
                /// </summary>
                [JsonProperty(PropertyName = "groupName")]
                public string GroupName { get; set; }

                /// <summary>
                /// 套餐单价
                /// </summary>
                [JsonProperty(PropertyName = "groupPrice")]
                public int GroupPrice { get; set; }

                /// <summary>
                /// 商品类型
                /// </summary>
                [JsonProperty(PropertyName = "itemTypeCode")]
                public string ItemTypeCode { get; set; }

                /// <summary>
                /// 商品编码（针对饮食卡券商品编码和卡券商品编码）
                /// </summary>
                [JsonProperty(PropertyName = "itemCode")]
                public string ItemCode { get; set; }

                /// <summary>
                /// 商品加价
                /// </summary>
                [JsonProperty(PropertyName = "extraMoney")]
                public int ExtraMoney { get; set; }

                /// <summary>
                /// 商品数量
                /// </summary>
                [JsonProperty(PropertyName = "itemCount")]
                public int ItemCount { get; set; }

                /// <summary>
                /// 商品名称
                /// </summary>
                [JsonProperty(PropertyName = "itemName")]
                public string ItemName { get; set; }
            }
        }
    }
}
