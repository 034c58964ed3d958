/*
 * Holds the result of a promotion calculation for a schedule. It covers order-wide original,
 * coupon, remaining and promoted prices, each split into ticket and goods parts. It also holds
 * coupon lists by source, per-seat and per-item promotion rows, privilege and marketing
 * activities, and a points breakdown in IstoreOrderPromInfoModel. All members are plain
 * properties, so nothing is computed or checked here. Whatever fills the model must keep each
 * total consistent with its ticket and goods parts.
 */
using System;
using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Pay
{
    public class PromoCalculateModel
    {
        public string ScheduleId { get; set; }

        /// <summary>
        /// These are order-level figures. IstoreOrderPromInfoModel, PrevilegeInfo and
        /// MarketingPromotionInfo repeat the same price set for their own scope.
        /// </summary>
        public decimal OriginalPrice { get; set; }

        public decimal RealCouponPrice { get; set; }

        public decimal TicketOriginalPrice { get; set; }

        public decimal GoodsOriginalPrice { get; set; }

        public decimal RemainPrice { get; set; }

        public decimal RemainTicketPrice { get; set; }

        public decimal RemainGoodsPrice { get; set; }

        public decimal PromoTicketPrice { get; set; }

        public decimal PromoGoodsPrice { get; set; }

        /// <summary>
        /// Four coupon lists share the PromoCouponInfo type, so only the holding list shows a
        /// coupon's source.
        /// </summary>
        public List<PromoCouponInfo> PromoCouponList { get; set; }

        public List<PromoCouponInfo> CardTicketCouponList { get; set; }

        public List<PromoCouponInfo> CardGoodsCouponList { get; set; }

        /// <summary>
        /// 第三方优惠券
        /// </summary>
        public List<PromoCouponInfo> ThirdCouponList { get; set; }

        /// <summary>
        /// Per-seat rows, matched to seats by SeatCode.
        /// </summary>
        public List<TicketPromotionInfo> TicketPromotionList { get; set; }

        public List<PromotionInfo> PromotionInfoList { get; set; }

        /// <summary>
        /// Per-item rows, matched by ItemCode together with ItemCount.
        /// </summary>
        public List<ItemPromotionInfo> ItemPromotionList { get; set; }

        public List<PrevilegeInfo> PrevilegeInfos { get; set; }

        public IstoreOrderPromInfoModel IstoreOrderPromInfo { get; set; }

        public List<MarketingPromotionInfo> MarketingPromotionInfoList { get; set; }

        /// <summary>
        /// 影票服务费优惠
        /// </summary>
        public decimal PromoTicketServerFee { get; set; }

        /// <summary>
        /// A second breakdown that adds a point count and the price covered by points. Its seat and
        /// item rows use TicketPrivilege and GoodsPrivilege.
        /// </summary>
        public class IstoreOrderPromInfoModel
        {
            public int PointNum { get; set; }

            public decimal PointPromPrice { get; set; }

            public decimal OriginalPrice { get; set; }

            public decimal RealCouponPrice { get; set; }

            public decimal TicketOriginalPrice { get; set; }

            public decimal GoodsOriginalPrice { get; set; }

            public decimal RemainPrice { get; set; }

            public decimal RemainTicketPrice { get; set; }

            public decimal RemainGoodsPrice { get; set; }

            public decimal PromoTicketPrice { get; set; }

            public decimal PromoGoodsPrice { get; set; }

            public List<PromotionInfo> PromotionInfoList { get; set; }

            public List<TicketPrivilege> TicketPromotionList { get; set; }

            public List<GoodsPrivilege> ItemPromotionList { get; set; }
        }

        /// <summary>
        /// One privilege activity: its code, name, user type and supported payments, its own price
        /// set, and its own seat and goods rows.
        /// </summary>
        public class PrevilegeInfo
        {
            public string ActivityCode { get; set; }

            public string ActivityName { get; set; }

            public string ActivityDesc { get; set; }

            public int UserType { get; set; }

            public string UserTypeName { get; set; }

            public List<string> SupportPayments { get; set; }

            public decimal OriginalPrice { get; set; }

            public decimal RealCouponPrice { get; set; }

            public decimal TicketOriginalPrice { get; set; }

            public decimal GoodsOriginalPrice { get; set; }

            public decimal RemainPrice { get; set; }

            public decimal RemainTicketPrice { get; set; }

            public decimal RemainGoodsPrice { get; set; }

            public decimal PromoTicketPrice { get; set; }

            public decimal PromoGoodsPrice { get; set; }

            public List<PromotionInfo> PromotionInfoList { get; set; }

            public List<TicketPrivilege> TicketPrivileges { get; set; }

            public List<GoodsPrivilege> GoodsPrivileges { get; set; }
        }

        /// <summary>
        /// Seat-level privilege row: original and remaining price for SeatCode, the activity and
        /// privilege type, and a merchandise id with a point number.
        /// </summary>
        public class TicketPrivilege
        {

            public string SeatCode { get; set; }

            public decimal RemainPrice { get; set; }

            public decimal TicketOriginalPrice { get; set; }

            public string ActivityCode { get; set; }

            public string ActivityName { get; set; }

            public string PrivilegeType { get; set; }

            public string MerchandiseId { get; set; }

            public int PonitNum { get; set; }
        }

        /// <summary>
        /// Goods counterpart of TicketPrivilege, keyed by ItemCode and ItemCount, with a
        /// CardPrivilege flag.
        /// </summary>
        public class GoodsPrivilege
        {
            public string ItemCode { get; set; }

            public int ItemCount { get; set; }

            public bool CardPrivilege { get; set; }

            public decimal GoodsOriginalPrice { get; set; }

            public decimal RemainPrice { get; set; }

            public string ActivityCode { get; set; }

            public string PrivilegeType { get; set; }

            public string ActivityName { get; set; }

            public string MerchandiseId { get; set; }

            public int PonitNum { get; set; }
        }

        /// <summary>
        /// Has the same fields as PrevilegeInfo but holds TicketPromotionInfo rows and no goods
        /// rows. A TicketPromotionInfo can point back to a MarketingPromotionInfo, so code that
        /// walks or serializes these rows must allow for nesting or reused instances.
        /// </summary>
        public class MarketingPromotionInfo
        {
            public string ActivityCode { get; set; }

            public string ActivityName { get; set; }

            public string ActivityDesc { get; set; }

            public int UserType { get; set; }

            public string UserTypeName { get; set; }

            public List<string> SupportPayments { get; set; }

            public decimal OriginalPrice { get; set; }

            public decimal RealCouponPrice { get; set; }

            public decimal TicketOriginalPrice { get; set; }

            public decimal GoodsOriginalPrice { get; set; }

            public decimal RemainPrice { get; set; }

            public decimal RemainTicketPrice { get; set; }

            public decimal RemainGoodsPrice { get; set; }

            public decimal PromoTicketPrice { get; set; }

            public decimal PromoGoodsPrice { get; set; }

            public List<PromotionInfo> PromotionInfoList { get; set; }

            public List<TicketPromotionInfo> TicketPromotionList { get; set; }
        }

        /// <summary>
        /// One applied discount. SortNum is only stored; no ordering happens here.
        /// </summary>
        public class PromotionInfo
        {
            public decimal DiscountAmount { get; set; }

            public string PromotionCode { get; set; }

            public string PromotionType { get; set; }

            public int SortNum { get; set; }

            public string Token { get; set; }
        }

        /// <summary>
        /// Coupon entry with product and template types as codes and names, a validity window from
        /// StartTime to EndTime, face value, real price and state.
        /// </summary>
        public class PromoCouponInfo
        {
            public string CouponCode { get; set; }

            public string CouponName { get; set; }

            public int ProductType { get; set; }

            public int ConcreteProductType { get; set; }

            public string ProductTypeName { get; set; }

            public string TemplateCode { get; set; }

            public string TemplateType { get; set; }

            public string TemplateTypeName { get; set; }

            public DateTime StartTime { get; set; }

            public DateTime EndTime { get; set; }

            public decimal Value { get; set; }

            public decimal RealPrice { get; set; }

            public int State { get; set; }

            public string StateName { get; set; }

            private int _applyType;
        }

        /// <summary>
        /// Per-seat row with CardPrivilege and CouponPromo flags and original, remaining and
        /// promoted ticket prices. The card and marketing references may be null.
        /// </summary>
        public class TicketPromotionInfo
        {
            public string SeatCode { get; set; }

            public bool CardPrivilege { get; set; }

            public bool CouponPromo { get; set; }

            public decimal TicketOriginalPrice { get; set; }

            public decimal RemainTicketPrice { get; set; }

            public decimal PromoTicketPrice { get; set; }

            public string MerchandiseId { get; set; }

            public int PonitNum { get; set; }

            public PromoCardInfo PromoCardInfo { get; set; }

            public MarketingPromotionInfo MarketingPromotionInfo { get; set; }
        }

        public class ItemPromotionInfo
        {
            public string ItemCode { get; set; }

            public int ItemCount { get; set; }

            public bool CardPrivilege { get; set; }

            public decimal GoodsOriginalPrice { get; set; }

            public decimal RemainGoodsPrice { get; set; }

            public decimal MerchandiseId { get; set; }

            public decimal PonitNum { get; set; }

            public decimal PromoGoodsPrice { get; set; }

            public PromoCardInfo PromoCardInfo { get; set; }
        }

        /// <summary>
        /// Card figures used by a promotion: remaining amount, goods sale amounts, remaining counts
        /// per schedule and per day, hall settings, and a ticket type set held as one string.
        /// </summary>
        public class PromoCardInfo
        {
            public string CardNo { get; set; }

            public decimal CardRemainAmount { get; set; }

            public decimal GoodsSale { get; set; }

            public decimal UnusedGoodsAmount { get; set; }

            public int ScheduleRemainCount { get; set; }

            public int DayRemainCount { get; set; }

            public string HallType { get; set; }

            public string HallSaleType { get; set; }

            public decimal HallSaleAmount { get; set; }

            public string PrivilegeTicketTypeSet { get; set; }
        }
    }
}
