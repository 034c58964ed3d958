/*
 * Builds the body for a price and promotion calculation. It lists the schedules with their
 * tickets, the goods with any package sub-items, and the promotion requests; each promotion
 * request names a card, coupons to use or exclude, and third-party coupons. The nested classes
 * mirror the JSON tree, so a body looks like
 * {"leaseCode":...,"cinemaLinkId":...,"pcpScheduleRequests":[{"scheduleId":...,"ticketList":[...]}],"goodsList":[{"itemCode":...,"packageItems":[...]}],"pcpPromoRequestList":[{"cardNo":...,"couponRequests":[...],"thirdCouponRequests":[...]}]}.
 * Every list property starts null and must be assigned before entries are added.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    /// <summary>
    /// 卖品计算请求
    /// </summary>
    internal class PromoCalculateRequest : RequestBase
    {
        /// <summary>
        /// The constructor sets only Api. The three top-level lists stay null, and calling Add on
        /// one before a new list is assigned throws NullReferenceException.
        /// </summary>
        public PromoCalculateRequest()
        {
            // Binds to ApiName.YKSE_SOLNOVO_ORDER_PROMOCALCULATE. The class is internal, so code
            // outside this assembly cannot refer to it. Its nested types are reached by full names
            // such as PromoCalculateRequest.Schedule.Ticket.
            this.Api = ApiName.YKSE_SOLNOVO_ORDER_PROMOCALCULATE;
        }

        /// <summary>
        /// 顶权码
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId{ get; set; }

        /// <summary>
        /// 场次列表
        /// </summary>
        [JsonProperty(PropertyName = "pcpScheduleRequests")]
        public List<Schedule> PcpScheduleRequests{ get; set; }

        /// <summary>
        /// 物品列表
        /// </summary>
        [JsonProperty(PropertyName = "goodsList")]
        public List<Good> GoodsList{ get; set; }

        /// <summary>
        /// 优惠请求列表
        /// </summary>
        [JsonProperty(PropertyName = "pcpPromoRequestList")]
        public List<PromoInfo> PcpPromoRequestList{ get; set; }

        /// <summary>
        /// One promotion request entry, tied to one CardNo, with three lists. CouponRequests lists
        /// coupons to apply, ExcludeCouponCodes holds plain code strings to leave out, and
        /// ThirdCouponRequests holds third-party coupons with counts. An entry with only CardNo set
        /// leaves all three lists null.
        /// </summary>
        public class PromoInfo
        {

            /// <summary>
            /// 卡号
            /// </summary>
            [JsonProperty(PropertyName = "cardNo")]
            public string CardNo { get; set; }

            /// <summary>
            /// 使用云票请求列表
            /// </summary>
            [JsonProperty(PropertyName = "couponRequests")]
            public List<Coupon>CouponRequests{ get; set; }

            /// <summary>
            /// 要排除的云票编码列表
            /// </summary>
            [JsonProperty(PropertyName = "excludeCouponCodes")]
            public List<string> ExcludeCouponCodes  { get; set; }

            /// <summary>
            /// 外券请求列表
            /// </summary>
            [JsonProperty(PropertyName = "thirdCouponRequests")]
            public List<ThirdCoupon>ThirdCouponRequests { get; set; }

            /// <summary>
            /// A coupon to use, given by code and product type. ProductType is an int, so an entry
            /// created without setting it carries 0. Its full name is
            /// PromoCalculateRequest.PromoInfo.Coupon, and code outside PromoInfo must qualify it
            /// that way.
            /// </summary>
            public class Coupon
            {
                /// <summary>
                /// 云票编码
                /// </summary>
                [JsonProperty(PropertyName = "couponCode")]
                public string CouponCode { get; set; }

                /// <summary>
                /// 产品类型
                /// </summary>
                [JsonProperty(PropertyName = "productType")]
                public int ProductType { get; set; }

            }

            /// <summary>
            /// A third-party coupon with the number of uses wanted. CouponCount is an int that
            /// holds 0 until set; a count of 2 is written as
            /// {"thirdCouponCode":...,"couponCount":2}. Like Coupon, it is nested inside PromoInfo
            /// and is named through it.
            /// </summary>
            public class ThirdCoupon
            {
                /// <summary>
                /// 外券编码
                /// </summary>
                [JsonProperty(PropertyName = "thirdCouponCode")]
                public string ThirdCouponCode { get; set; }

                /// <summary>
                /// 使用外券数量
                /// </summary>
                [JsonProperty(PropertyName = "couponCount")]
                public int CouponCount { get; set; }
                
            }

        }

        /// <summary>
        /// One show in the calculation. ScheduleId and ScheduleKey identify it, LockOrderId names
        /// the seat-lock order, and ThroughFlag is kept as a string flag. TicketList holds Ticket
        /// entries, each with its own seat code; it is null until assigned.
        /// </summary>
        public class Schedule
        {
            /// <summary>
            /// 场次编码
            /// </summary>
            [JsonProperty(PropertyName = "scheduleId")]
            public string ScheduleId { get; set; }

            /// <summary>
            /// 场次查询时获取的标识
            /// </summary>
            [JsonProperty(PropertyName = "scheduleKey")]
            public string  ScheduleKey{ get; set; }

            /// <summary>
            /// 锁座订单号
            /// </summary>
            [JsonProperty(PropertyName = "lockOrderId")]
            public string LockOrderId { get; set; }

            
            /// <summary>
            /// 通场标识
            /// </summary>
            [JsonProperty(PropertyName = "throughFlag")]
            public string ThroughFlag { get; set; }

            /// <summary>
            /// 票列表
            /// </summary>
            [JsonProperty(PropertyName = "ticketList")]
            public List<Ticket> TicketList{ get; set; }

            /// <summary>
            /// One ticket line with seat and area type, ticket type id, name and price, area fee,
            /// service fee, promotion and merchandise ids, and points count and price. All money
            /// and point fields are ints, unlike the decimal ItemPrice on Good, so they serialize
            /// as whole numbers; for example, TicketTypePrice 3500 is written as
            /// "ticketTypePrice":3500 with no decimal point. Any such field left unset holds 0.
            /// </summary>
            public class Ticket
            {
                /// <summary>
                /// 区域类型编码
                /// </summary>
                [JsonProperty(PropertyName = "areaTypeId")]
                public string AreaTypeId { get; set; }

                /// <summary>
                /// 座位号
                /// </summary>
                [JsonProperty(PropertyName = "seatCode")]
                public string SeatCode { get; set; }

                /// <summary>
                /// 票种编号
                /// </summary>
                [JsonProperty(PropertyName = "ticketTypeId")]
                public string TicketTypeId { get; set; }

                /// <summary>
                /// 票种名称
                /// </summary>
                [JsonProperty(PropertyName = "ticketTypeName")]
                public string TicketTypeName { get; set; }

                /// <summary>
                /// 票种原价
                /// </summary>
                [JsonProperty(PropertyName = "ticketTypePrice")]
                public int TicketTypePrice { get; set; }

                /// <summary>
                /// 区域类型费用
                /// </summary>
                [JsonProperty(PropertyName = "areaTypeFee")]
                public int AreaTypeFee { get; set; }

                /// <summary>
                /// 服务费
                /// </summary>
                [JsonProperty(PropertyName = "serviceFee")]
                public int ServiceFee { get; set; }

                /// <summary>
                /// 优惠活动编码
                /// </summary>
                [JsonProperty(PropertyName = "promotionId")]
                public string PromotionId { get; set; }

                /// <summary>
                /// 优惠活动商品编码
                /// </summary>
                [JsonProperty(PropertyName = "merchandiseId")]
                public string MerchandiseId { get; set; }

                /// <summary>
                /// 积分数量
                /// </summary>
                [JsonProperty(PropertyName = "pointNum")]
                public int PointNum { get; set; }

                /// <summary>
                /// 积分价格
                /// </summary>
                [JsonProperty(PropertyName = "pointPrice")]
                public int PointPrice { get; set; }

            }

        }

        /// <summary>
        /// One goods line with item code, name, category, type, count, promotion and points data,
        /// UsedCardPolicy, and PackageItems for package contents. ItemPrice is a decimal, while
        /// ItemCount, PointNum and PointPrice are ints, so a price of 12.50 keeps its fraction but
        /// counts and points stay whole. PackageItems is null unless assigned.
        /// </summary>
        public class Good
        {
            /// <summary>
            /// 物品编号
            /// </summary>
            [JsonProperty(PropertyName = "itemCode")]
            public string ItemCode { get; set; }

            /// <summary>
            /// 物品名称
            /// </summary>
            [JsonProperty(PropertyName = "itemName")]
            public string ItemName { get; set; }

            /// <summary>
            /// 物品类别编码
            /// </summary>
            [JsonProperty(PropertyName = "categoryId")]
            public string CategoryId { get; set; }

            /// <summary>
            /// 物品单价
            /// </summary>
            [JsonProperty(PropertyName = "itemPrice")]
            public decimal ItemPrice { get; set; }

            /// <summary>
            /// 物品类别名称
            /// </summary>
            [JsonProperty(PropertyName = "categoryName")]
            public string CategoryName { get; set; }

            /// <summary>
            /// 物品类型编码
            /// </summary>
            [JsonProperty(PropertyName = "itemTypeCode")]
            public string ItemTypeCode { get; set; }

            /// <summary>
            /// 物品数量
            /// </summary>
            [JsonProperty(PropertyName = "itemCount")]
            public int ItemCount { get; set; }

            /// <summary>
            /// 优惠活动编码
            /// </summary>
            [JsonProperty(PropertyName = "promotionId")]
            public string PromotionId { get; set; }

            /// <summary>
            /// 优惠活动商品编码
            /// </summary>
            [JsonProperty(PropertyName = "merchandiseId")]
            public string MerchandiseId { get; set; }

            /// <summary>
            /// 积分数量
            /// </summary>
            [JsonProperty(PropertyName = "pointNum")]
            public int PointNum { get; set; }

            /// <summary>
            /// 积分价格
            /// </summary>
            [JsonProperty(PropertyName = "pointPrice")]
            public int PointPrice { get; set; }

            /// <summary>
            /// 使用卡政策
            /// </summary>
            [JsonProperty(PropertyName = "usedCardPolicy")]
            public string UsedCardPolicy { get; set; }

            /// <summary>
            /// 子物品列表
            /// </summary>
            [JsonProperty(PropertyName = "packageItems")]
            public List<Package>  PackageItems{ get; set; }

            /// <summary>
            /// One sub-item of a package Good. GroupId and GroupName place it in a group,
            /// GroupPrice is the group price, ExtraMoney is the extra charge and ItemCount is the
            /// quantity; all four numbers are ints. Its ItemCode, ItemName and ItemTypeCode reuse
            /// the keys on Good, so the same keys appear at two depths of the JSON, for example
            /// goodsList[0].itemCode and goodsList[0].packageItems[0].itemCode.
            /// </summary>
            public class Package
            {
                /// <summary>
                /// 组合分组Id 
                /// </summary>
                [JsonProperty(PropertyName = "groupId")]
                public string GroupId { get; set; }

                /// <summary>
                /// 组合分组名称
                /// </summary>
                [JsonProperty(PropertyName = "groupName")]
                public string GroupName { get; set; }

                /// <summary>
                /// 组合分组价格
                /// </summary>
                [JsonProperty(PropertyName = "groupPrice")]
                public int GroupPrice { get; set; }

                /// <summary>
                /// 物品类型编码
                /// </summary>
                [JsonProperty(PropertyName = "itemTypeCode")]
                public string ItemTypeCode { get; set; }

                /// <summary>
                /// 物品编号
                /// </summary>
                [JsonProperty(PropertyName = "itemCode")]
                public string ItemCode { get; set; }

                /// <summary>
                /// 额外价格
                /// </summary>
                [JsonProperty(PropertyName = "extraMoney")]
                public int ExtraMoney { get; set; }

                /// <summary>
                /// 物品数量
                /// </summary>
                [JsonProperty(PropertyName = "itemCount")]
                public int ItemCount { get; set; }

                /// <summary>
                /// 物品名称
                /// </summary>
                [JsonProperty(PropertyName = "itemName")]
                public string ItemName { get; set; }

            }



        }
    }
}
