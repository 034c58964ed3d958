/*
 * Models the JSON result of a promotion calculation for a schedule. Top-level totals give the
 * original, remaining and discounted amounts for tickets and goods. Lists then break those amounts
 * down by seat, by item, by coupon and by marketing activity. Newtonsoft.Json fills the outer
 * class and its nested classes through the JsonProperty keys. The nested types refer to each
 * other: TicketPromotionInfo carries a PromoCardInfo and a MarketingPromotionInfo, and
 * MarketingPromotionInfo holds TicketPromotionInfo, TicketPrivilege and GoodsPrivilege lists.
 * Nothing is computed in these classes, and nothing checks that the totals agree with the per-seat
 * or per-item rows.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


namespace SolnoVo.Modules.DataService.Response.Pay
{
    /// <summary>
    /// The class has no access modifier, so it is internal to this assembly, while its nested
    /// classes are public. No member has an initializer, so a key absent from the JSON leaves
    /// decimals at 0, and leaves the lists and IstoreOrderPromInfo null; callers must null-check
    /// before iterating. PromoCouponList, CardTicketCouponList, CardGoodsCouponList and
    /// ThirdCouponList all share the PromoCouponInfo shape, so one routine can read any of them.
    /// TicketPrivilege and GoodsPrivilege mix public fields with properties. Newtonsoft.Json reads
    /// both kinds, so turning a field into a property keeps its JSON mapping.
    /// </summary>
    class PromoCalculateResponse
    {
        /// <summary>
        /// 场次编码
        /// </summary>
        [JsonProperty(PropertyName = "scheduleId")]
        public string ScheduleId { get; set; }

        /// <summary>
        /// 原价
        /// </summary>
        [JsonProperty(PropertyName = "originalPrice")]
        public decimal OriginalPrice { get; set; }

        /// <summary>
        /// 抵用券分摊后实际金额
        /// </summary>
        [JsonProperty(PropertyName = "realCouponPrice")]
        public decimal RealCouponPrice { get; set; }

        /// <summary>
        /// 票原价
        /// </summary>
        [JsonProperty(PropertyName = "ticketOriginalPrice")]
        public decimal TicketOriginalPrice { get; set; }

        /// <summary>
        /// 商品原价
        /// </summary>
        [JsonProperty(PropertyName = "goodsOriginalPrice")]
        public decimal GoodsOriginalPrice { get; set; }


        /// <summary>
        /// 剩余金额
        /// </summary>
        [JsonProperty(PropertyName = "remainPrice")]
        public decimal RemainPrice { get; set; }

        /// <summary>
        /// 剩余票金额
        /// </summary>
        [JsonProperty(PropertyName = "remainTicketPrice")]
        public decimal RemainTicketPrice { get; set; }

        /// <summary>
        /// 剩余商品票金额
        /// </summary>
        [JsonProperty(PropertyName = "remainGoodsPrice")]
        public decimal RemainGoodsPrice { get; set; }

        /// <summary>
        /// 票满减总金额
        /// </summary>
        [JsonProperty(PropertyName = "promoTicketPrice")]
        public decimal PromoTicketPrice { get; set; }

        /// <summary>
        /// 商品满减总金额
        /// </summary>
        [JsonProperty(PropertyName = "promoGoodsPrice")]
        public decimal PromoGoodsPrice { get; set; }

        /// <summary>
        /// 本次使用的促销优惠信息
        /// </summary>
        [JsonProperty(PropertyName = "promotionInfoList")]
        public List<PromotionInfo> PromotionInfoList { get; set; }

        /// <summary>
        /// 票SKU优惠券列表
        /// </summary>
        [JsonProperty(PropertyName = "promoCouponList")]
        public List<PromoCouponInfo> PromoCouponList { get; set; }

        /// <summary>
        /// 票市占卡票SKU优惠券列表
        /// </summary>
        [JsonProperty(PropertyName = "cardTicketCouponList")]
        public List<PromoCouponInfo> CardTicketCouponList { get; set; }

        /// <summary>
        /// 商品市占卡票SKU优惠券列表
        /// </summary>
        [JsonProperty(PropertyName = "cardGoodsCouponList")]
        public List<PromoCouponInfo> CardGoodsCouponList { get; set; }

        /// <summary>
        /// 第三方SKU优惠券列表
        /// </summary>
        [JsonProperty(PropertyName = "thirdCouponList")]
        public List<PromoCouponInfo> ThirdCouponList { get; set; }

        /// <summary>
        /// 电影票优惠信息
        /// </summary>
        [JsonProperty(PropertyName = "ticketPromotionList")]
        public List<TicketPromotionInfo> TicketPromotionList { get; set; }

        /// <summary>
        /// 商品优惠信息
        /// </summary>
        [JsonProperty(PropertyName = "itemPromotionList")]
        public List<ItemPromotionInfo> ItemPromotionList { get; set; }

        /// <summary>
        ///  营销活动优惠信息
        /// </summary>
        [JsonProperty(PropertyName = "marketingPromotionInfoList")]
        public List<MarketingPromotionInfo> MarketingPromotionInfoList { get; set; }

        /// <summary>
        /// 龙猫超卖点活动优惠信息
        /// </summary>
        [JsonProperty(PropertyName = "istoreOrderPromInfo")]
        public IstoreOrderPromInfoModel IstoreOrderPromInfo { get; set; }

        /// <summary>
        /// 票品优惠信息
        /// </summary>
        [JsonProperty(PropertyName = "previlegeInfos")]
        public List<PrevilegeInfo> PrevilegeInfos { get; set; }

        /// <summary>
        /// This model repeats the outer price totals and adds point fields. Its ticket and goods
        /// lists are read from the keys ticketPromInfoList and goodsPromInfoList, and they hold
        /// TicketPrivilege and GoodsPrivilege rows. The outer class's lists of the same property
        /// names hold TicketPromotionInfo and ItemPromotionInfo instead. Code that walks both
        /// models by property name must therefore expect different element types under
        /// TicketPromotionList and ItemPromotionList. PointNum here is an int read from pointNum.
        /// The privilege rows carry a separate PonitNum read from the key ponitNum.
        /// </summary>
        public class IstoreOrderPromInfoModel
        {
            /// <summary>
            /// 积分数量
            /// </summary>
            [JsonProperty(PropertyName = "pointNum")]
            public int PointNum { get; set; }

            /// <summary>
            /// 订单积分优惠总金额
            /// </summary>
            [JsonProperty(PropertyName = "pointPromPrice")]
            public decimal PointPromPrice { get; set; }

            /// <summary>
            /// 原价
            /// </summary>
            [JsonProperty(PropertyName = "originalPrice")]
            public decimal OriginalPrice { get; set; }

            /// <summary>
            /// 抵用券分摊后实际金额
            /// </summary>
            [JsonProperty(PropertyName = "realCouponPrice")]
            public decimal RealCouponPrice { get; set; }

            /// <summary>
            /// 票原价
            /// </summary>
            [JsonProperty(PropertyName = "ticketOriginalPrice")]
            public decimal TicketOriginalPrice { get; set; }

            /// <summary>
            /// 商品原价
            /// </summary>
            [JsonProperty(PropertyName = "goodsOriginalPrice")]
            public decimal GoodsOriginalPrice { get; set; }

            /// <summary>
            /// 剩余金额
            /// </summary>
            [JsonProperty(PropertyName = "remainPrice")]
            public decimal RemainPrice { get; set; }

            /// <summary>
            /// 剩余票金额
            /// </summary>
            [JsonProperty(PropertyName = "remainTicketPrice")]
            public decimal RemainTicketPrice { get; set; }

            /// <summary>
            /// 剩余商品票金额
            /// </summary>
            [JsonProperty(PropertyName = "remainGoodsPrice")]
            public decimal RemainGoodsPrice { get; set; }

            /// <summary>
            /// 票满减总金额
            /// </summary>
            [JsonProperty(PropertyName = "promoTicketPrice")]
            public decimal PromoTicketPrice { get; set; }

            /// <summary>
            /// 商品满减总金额
            /// </summary>
            [JsonProperty(PropertyName = "promoGoodsPrice")]
            public decimal PromoGoodsPrice { get; set; }

            /// <summary>
            /// 本次使用的促销优惠信息
            /// </summary>
            [JsonProperty(PropertyName = "promotionInfoList")]
            public List<PromotionInfo> PromotionInfoList { get; set; }

            /// <summary>
            /// 电影票优惠信息
            /// </summary>
            [JsonProperty(PropertyName = "ticketPromInfoList")]
            public List<TicketPrivilege> TicketPromotionList { get; set; }

            /// <summary>
            /// 商品优惠信息
            /// </summary>
            [JsonProperty(PropertyName = "goodsPromInfoList")]
            public List<GoodsPrivilege> ItemPromotionList { get; set; }
        }

        /// <summary>
        /// 营销活动优惠信息
        /// </summary>
        public class MarketingPromotionInfo
        {
            /// <summary>
            /// 营销活动编码
            /// </summary>
            [JsonProperty(PropertyName = "activityCode")]
            public string ActivityCode { get; set; }

            /// <summary>
            /// 营销活动名称
            /// </summary>
            [JsonProperty(PropertyName = "activityName")]
            public string ActivityName { get; set; }

            /// <summary>
            /// 营销活动描述
            /// </summary>
            [JsonProperty(PropertyName = "activityDesc")]
            public string ActivityDesc { get; set; }

            /// <summary>
            /// 活动类型1：影院促销  2：购卡促销  3: 第三方促销  4: 保险促销
            /// </summary>
            [JsonProperty(PropertyName = "userType")]
            public int UserType { get; set; }

            /// <summary>
            /// 活动类型名称
            /// </summary>
            [JsonProperty(PropertyName = "userTypeName")]
            public string UserTypeName { get; set; }

            /// <summary>
            /// 活动支持的支付方式编码 支付方式 10: 现金 30: POS现金账户, 20: 优惠卷 501: 微信 502: 支付宝 503: 银联 504: 网银 505: POS卡账户 50660: 度小满
            /// </summary>
            [JsonProperty(PropertyName = "supportPayments")]
            public List<string> SupportPayments { get; set; }

            /// <summary>
            /// 原价
            /// </summary>
            [JsonProperty(PropertyName = "originalPrice")]
            public decimal OriginalPrice { get; set; }

            /// <summary>
            /// 抵用券分摊后实际金额
            /// </summary>
            [JsonProperty(PropertyName = "realCouponPrice")]
            public decimal RealCouponPrice { get; set; }

            /// <summary>
            /// 票原价
            /// </summary>
            [JsonProperty(PropertyName = "ticketOriginalPrice")]
            public decimal TicketOriginalPrice { get; set; }

            /// <summary>
            /// 商品原价
            /// </summary>
            [JsonProperty(PropertyName = "goodsOriginalPrice")]
            public decimal GoodsOriginalPrice { get; set; }

            /// <summary>
            /// 剩余金额
            /// </summary>
            [JsonProperty(PropertyName = "remainPrice")]
            public decimal RemainPrice { get; set; }

            /// <summary>
            /// 剩余票金额
            /// </summary>
            [JsonProperty(PropertyName = "remainTicketPrice")]
            public decimal RemainTicketPrice { get; set; }

            /// <summary>
            /// 剩余商品票金额
            /// </summary>
            [JsonProperty(PropertyName = "remainGoodsPrice")]
            public decimal RemainGoodsPrice { get; set; }

            /// <summary>
            /// 票满减总金额
            /// </summary>
            [JsonProperty(PropertyName = "promoTicketPrice")]
            public decimal PromoTicketPrice { get; set; }

            /// <summary>
            /// 商品满减总金额
            /// </summary>
            [JsonProperty(PropertyName = "promoGoodsPrice")]
            public decimal PromoGoodsPrice { get; set; }

            /// <summary>
            /// 本次使用的促销优惠信息
            /// </summary>
            [JsonProperty(PropertyName = "promotionInfoList")]
            public List<PromotionInfo> PromotionInfoList { get; set; }

            /// <summary>
            /// 电影票优惠信息
            /// </summary>
            [JsonProperty(PropertyName = "ticketPromotionList")]
            public List<TicketPromotionInfo> TicketPromotionList { get; set; }

            /// <summary>
            ///  电影票的根据SKU随机优惠列表
            /// </summary>
            [JsonProperty(PropertyName = "ticketPrivileges")]
            public List<TicketPrivilege> TicketPrivileges { get; set; }

            /// <summary>
            ///  商品的根据SKU随机优惠列表
            /// </summary>
            [JsonProperty(PropertyName = "goodsPrivileges")]
            public List<GoodsPrivilege> GoodsPrivileges { get; set; }
        }

        /// <summary>
        /// 票品优惠信息
        /// </summary>
        public class PrevilegeInfo
        {
            /// <summary>
            /// 营销活动编码
            /// </summary>
            [JsonProperty(PropertyName = "activityCode")]
            public string ActivityCode { get; set; }

            /// <summary>
            /// 营销活动名称
            /// </summary>
            [JsonProperty(PropertyName = "activityName")]
            public string ActivityName { get; set; }

            /// <summary>
            /// 营销活动描述
            /// </summary>
            [JsonProperty(PropertyName = "activityDesc")]
            public string ActivityDesc { get; set; }

            /// <summary>
            /// 活动类型1：影院促销  2：购卡促销  3: 第三方促销  4: 保险促销
            /// </summary>
            [JsonProperty(PropertyName = "userType")]
            public int UserType { get; set; }

            /// <summary>
            /// 活动类型名称
            /// </summary>
            [JsonProperty(PropertyName = "userTypeName")]
            public string UserTypeName { get; set; }

            /// <summary>
            /// 活动支持的支付方式编码 支付方式 10: 现金 30: POS现金账户, 20: 优惠卷 501: 微信 502: 支付宝 503: 银联 504: 网银 505: POS卡账户 50660: 度小满
            /// </summary>
            [JsonProperty(PropertyName = "supportPayments")]
            public List<string> SupportPayments { get; set; }

            /// <summary>
            /// 原价
            /// </summary>
            [JsonProperty(PropertyName = "originalPrice")]
            public decimal OriginalPrice { get; set; }

            /// <summary>
            /// 抵用券分摊后实际金额
            /// </summary>
            [JsonProperty(PropertyName = "realCouponPrice")]
            public decimal RealCouponPrice { get; set; }

            /// <summary>
            /// 票原价
            /// </summary>
            [JsonProperty(PropertyName = "ticketOriginalPrice")]
            public decimal TicketOriginalPrice { get; set; }

            /// <summary>
            /// 商品原价
            /// </summary>
            [JsonProperty(PropertyName = "goodsOriginalPrice")]
            public decimal GoodsOriginalPrice { get; set; }

            /// <summary>
            /// 剩余金额
            /// </summary>
            [JsonProperty(PropertyName = "remainPrice")]
            public decimal RemainPrice { get; set; }

            /// <summary>
            /// 剩余票金额
            /// </summary>
            [JsonProperty(PropertyName = "remainTicketPrice")]
            public decimal RemainTicketPrice { get; set; }

            /// <summary>
            /// 剩余商品票金额
            /// </summary>
            [JsonProperty(PropertyName = "remainGoodsPrice")]
            public decimal RemainGoodsPrice { get; set; }

            /// <summary>
            /// 票满减总金额
            /// </summary>
            [JsonProperty(PropertyName = "promoTicketPrice")]
            public decimal PromoTicketPrice { get; set; }

            /// <summary>
            /// 商品满减总金额
            /// </summary>
            [JsonProperty(PropertyName = "promoGoodsPrice")]
            public decimal PromoGoodsPrice { get; set; }

            /// <summary>
            /// 本次使用的促销优惠信息
            /// </summary>
            [JsonProperty(PropertyName = "promotionInfoList")]
            public List<PromotionInfo> PromotionInfoList { get; set; }

            /// <summary>
            ///  电影票的根据SKU随机优惠列表
            /// </summary>
            [JsonProperty(PropertyName = "ticketPrivileges")]
            public List<TicketPrivilege> TicketPrivileges { get; set; }

            /// <summary>
            ///  商品的根据SKU随机优惠列表
            /// </summary>
            [JsonProperty(PropertyName = "goodsPrivileges")]
            public List<GoodsPrivilege> GoodsPrivileges { get; set; }
        }

        /// <summary>
        ///  电影票的根据SKU随机优惠列表
        /// </summary>
        public class TicketPrivilege
        {
            /// <summary>
            /// 票原价
            /// </summary>
            [JsonProperty(PropertyName = "ticketOriginalPrice")]
            public decimal TicketOriginalPrice;

            /// <summary>
            /// 优惠活动编码
            /// </summary>
            [JsonProperty(PropertyName = "activityCode")]
            public string ActivityCode;

            /// <summary>
            /// 优惠类型    generalCoupon(抵用券) noDuplicate(不可叠加优惠) foodwayActivity(第四方合作) ticketFixedPrice(票品固定价) randomActivity(随机优惠活动) giveGoods(送商品) Suit(套餐共享) packFree(套内免费) meetingfree(活动免费) marketingFixedPrice(固定价免费)
            /// </summary>
            [JsonProperty(PropertyName = "privilegeType")]
            public string PrivilegeType;

            /// <summary>
            /// 座位编码
            /// </summary>
            [JsonProperty(PropertyName = "seatCode")]
            public string SeatCode { set; get; }

            /// <summary>
            /// 优惠后价格
            /// </summary>
            [JsonProperty(PropertyName = "remainPrice")]
            public decimal RemainPrice { set; get; }

            /// <summary>
            /// 活动名称
            /// </summary>
            [JsonProperty(PropertyName = "activityName")]
            public string ActivityName { set; get; }

            /// <summary>
            /// 券类编码
            /// </summary>
            [JsonProperty(PropertyName = "merchandiseId")]
            public string MerchandiseId { set; get; }

            /// <summary>
            /// 积分数量
            /// </summary>
            [JsonProperty(PropertyName = "ponitNum")]
            public int PonitNum { set; get; }
        }

        /// <summary>
        ///  商品的根据SKU随机优惠列表
        /// </summary>
        public class GoodsPrivilege
        {
            /// <summary>
            /// 商品编码
            /// </summary>
            [JsonProperty(PropertyName = "itemCode")]
            public string ItemCode { set; get; }

            /// <summary>
            /// 卡频道(goodsSale(非指定商品售卖) unusedGoodsAmount(商品余额) 不优惠标识 00 可优惠标识 10)
            /// </summary>
            [JsonProperty(PropertyName = "cardPrivilege")]
            public string CardPrivilege;

            /// <summary>
            /// 商品数量
            /// </summary>
            [JsonProperty(PropertyName = "itemCount")]
            public int ItemCount { set; get; }

            /// <summary>
            /// 商品原价
            /// </summary>
            [JsonProperty(PropertyName = "goodsOriginalPrice")]
            public decimal GoodsOriginalPrice;

            /// <summary>
            /// 优惠后价格
            /// </summary>
            [JsonProperty(PropertyName = "remainPrice")]
            public decimal RemainPrice;

            /// <summary>
            /// 优惠活动编码
            /// </summary>
            [JsonProperty(PropertyName = "activityCode")]
            public string ActivityCode;

            /// <summary>
            /// 优惠类型    generalCoupon(抵用券) noDuplicate(不可叠加优惠) foodwayActivity(第四方合作) ticketFixedPrice(票品固定价) randomActivity(随机优惠活动) giveGoods(送商品) Suit(套餐共享) packFree(套内免费) meetingfree(活动免费) marketingFixedPrice(固定价免费)
            /// </summary>
            [JsonProperty(PropertyName = "privilegeType")]
            public string PrivilegeType;

            /// <summary>
            /// 活动名称
            /// </summary>
            [JsonProperty(PropertyName = "activityName")]
            public string ActivityName { set; get; }

            /// <summary>
            /// 券类编码
            /// </summary>
            [JsonProperty(PropertyName = "merchandiseId")]
            public string MerchandiseId { set; get; }

            /// <summary>
            /// 积分数量
            /// </summary>
            [JsonProperty(PropertyName = "ponitNum")]
            public int PonitNum { set; get; }
        }

        /// <summary>
        /// One applied promotion with its discount amount, code, type and SortNum. The list keeps
        /// the order the JSON gives and is not sorted by SortNum, so code that needs the order of
        /// application must sort on SortNum itself. The same type is reused by the outer class,
        /// IstoreOrderPromInfoModel, MarketingPromotionInfo and PrevilegeInfo, so a change to it
        /// alters all four lists. DiscountAmount and SortNum read as 0 when their keys are missing,
        /// which cannot be told apart from a real zero.
        /// </summary>
        public class PromotionInfo
        {
            /// <summary>
            /// 优惠金额
            /// </summary>
            [JsonProperty(PropertyName = "discountAmount")]
            public decimal DiscountAmount { get; set; }

            /// <summary>
            /// 优惠活动编号
            /// </summary>
            [JsonProperty(PropertyName = "promotionCode")]
            public string PromotionCode { get; set; }

            /// <summary>
            /// 优惠类型
            /// </summary>
            [JsonProperty(PropertyName = "promotionType")]
            public string PromotionType { get; set; }

            /// <summary>
            /// 优惠顺序
            /// </summary>
            [JsonProperty(PropertyName = "sortNum")]
            public int SortNum { get; set; }
        }

        /// <summary>
        /// One coupon row, shared by all four coupon lists of the outer class. StartTime and
        /// EndTime are non-nullable DateTime, so an absent key leaves DateTime.MinValue, and any
        /// sent value must be text Newtonsoft.Json can convert to a date. Value and RealPrice are
        /// separate decimals, so code that needs the apportioned amount must read RealPrice, not
        /// Value. ProductType and ConcreteProductType are ints while TemplateType is a string, so
        /// comparisons against them need literals of the matching type.
        /// </summary>
        public class PromoCouponInfo
        {
            /// <summary>
            /// 抵用券CODE
            /// </summary>
            [JsonProperty(PropertyName = "couponCode")]
            public string CouponCode { get; set; }

            /// <summary>
            /// 抵用券名称
            /// </summary>
            [JsonProperty(PropertyName = "couponName")]
            public string CouponName { get; set; }

            /// <summary>
            /// 产品类型  1优惠券  2抵扣券  3兑换券  4礼包
            /// </summary>
            [JsonProperty(PropertyName = "productType")]
            public int ProductType { get; set; }

            /// <summary>
            /// 具体产品类型
            /// </summary>
            [JsonProperty(PropertyName = "concreteProductType")]
            public int ConcreteProductType { get; set; }

            /// <summary>
            /// 产品类型名称
            /// </summary>
            [JsonProperty(PropertyName = "productTypeName")]
            public string ProductTypeName { get; set; }

            /// <summary>
            /// 模板CODE
            /// </summary>
            [JsonProperty(PropertyName = "templateCode")]
            public string TemplateCode { get; set; }

            /// <summary>
            /// 模板类型
            /// </summary>
            [JsonProperty(PropertyName = "templateType")]
            public string TemplateType { get; set; }

            /// <summary>
            /// 模板类型名称
            /// </summary>
            [JsonProperty(PropertyName = "templateTypeName")]
            public string TemplateTypeName { get; set; }

            /// <summary>
            /// 抵用券有效期开始时间
            /// </summary>
            [JsonProperty(PropertyName = "startTime")]
            public System.DateTime StartTime { get; set; }

            /// <summary>
            /// 抵用券有效期结束时间
            /// </summary>
            [JsonProperty(PropertyName = "endTime")]
            public System.DateTime EndTime { get; set; }

            /// <summary>
            /// 抵用劵金额
            /// </summary>
            [JsonProperty(PropertyName = "value")]
            public decimal Value { get; set; }

            /// <summary>
            /// 抵用券分摊后实际金额
            /// </summary>
            [JsonProperty(PropertyName = "realPrice")]
            public decimal RealPrice { get; set; }
        }

        /// <summary>
        /// 电影票优惠信息
        /// </summary>
        public class TicketPromotionInfo
        {
            /// <summary>
            /// 座位编码
            /// </summary>
            [JsonProperty(PropertyName = "seatCode")]
            public string SeatCode { get; set; }

            /// <summary>
            /// 卡频道(guard(影院不可优惠的卡金额保底计算使用) normal(除市占卡外的其他可优惠计算的金额) 市占频道(marketShareTicketCard 市占电影票卡 marketShareGoodsCard 市占商品卡) not(不可优惠时的票总金额)）
            /// </summary>
            [JsonProperty(PropertyName = "cardPrivilege")]
            public string CardPrivilege { get; set; }

            /// <summary>
            /// 卡频道(coupon POS优惠券金额)
            /// </summary>
            [JsonProperty(PropertyName = "couponPromo")]
            public string CouponPromo { get; set; }

            /// <summary>
            /// 票原价
            /// </summary>
            [JsonProperty(PropertyName = "ticketOriginalPrice")]
            public decimal TicketOriginalPrice { get; set; }

            /// <summary>
            /// 剩余票金额
            /// </summary>
            [JsonProperty(PropertyName = "remainTicketPrice")]
            public decimal RemainTicketPrice { get; set; }

            /// <summary>
            /// 票满减优惠金额
            /// </summary>
            [JsonProperty(PropertyName = "promoTicketPrice")]
            public decimal PromoTicketPrice { get; set; }

            /// <summary>
            /// 券类编码
            /// </summary>
            [JsonProperty(PropertyName = "merchandiseId")]
            public string MerchandiseId { set; get; }

            /// <summary>
            /// 积分数量
            /// </summary>
            [JsonProperty(PropertyName = "ponitNum")]
            public int PonitNum { get; set; }

            /// <summary>
            /// 混合支付优惠方式使用的卡优惠信息
            /// </summary>
            [JsonProperty(PropertyName = "promoCardInfo")]
            public PromoCardInfo PromoCardInfo { get; set; }

            /// <summary>
            /// 营销活动优惠信息
            /// </summary>
            [JsonProperty(PropertyName = "marketingPromotionInfo")]
            public MarketingPromotionInfo MarketingPromotionInfo { get; set; }
        }

        /// <summary>
        /// 商品优惠信息
        /// </summary>
        public class ItemPromotionInfo
        {
            /// <summary>
            /// 商品编码
            /// </summary>
            [JsonProperty(PropertyName = "itemCode")]
            public string ItemCode { get; set; }

            /// <summary>
            /// 商品数量
            /// </summary>
            [JsonProperty(PropertyName = "itemCount")]
            public int ItemCount { get; set; }

            /// <summary>
            /// 卡频道(不优惠标识 00 可优惠标识 10)
            /// </summary>
            [JsonProperty(PropertyName = "cardPrivilege")]
            public string CardPrivilege { get; set; }

            /// <summary>
            /// 商品原价
            /// </summary>
            [JsonProperty(PropertyName = "goodsOriginalPrice")]
            public decimal GoodsOriginalPrice { get; set; }

            /// <summary>
            /// 剩余商品金额
            /// </summary>
            [JsonProperty(PropertyName = "remainGoodsPrice")]
            public decimal RemainGoodsPrice { get; set; }

            /// <summary>
            /// 商品满减优惠金额
            /// </summary>
            [JsonProperty(PropertyName = "promoGoodsPrice")]
            public decimal PromoGoodsPrice { get; set; }

            /// <summary>
            /// 券类编码
            /// </summary>
            [JsonProperty(PropertyName = "merchandiseId")]
            public string MerchandiseId { set; get; }

            /// <summary>
            /// 积分数量
            /// </summary>
            [JsonProperty(PropertyName = "ponitNum")]
            public decimal PonitNum { get; set; }

            /// <summary>
            /// 混合支付优惠方式使用的卡优惠信息
            /// </summary>
            [JsonProperty(PropertyName = "promoCardInfo")]
            public PromoCardInfo PromoCardInfo { get; set; }
        }

        /// <summary>
        /// 混合支付优惠方式使用的卡优惠信息
        /// </summary>
        public class PromoCardInfo
        {
            /// <summary>
            /// 卡号
            /// </summary>
            [JsonProperty(PropertyName = "cardNo")]
            public string CardNo { get; set; }

            /// <summary>
            /// 产品余额
            /// </summary>
            [JsonProperty(PropertyName = "cardRemainAmount")]
            public decimal CardRemainAmount { get; set; }

            /// <summary>
            /// 可售商品余额
            /// </summary>
            [JsonProperty(PropertyName = "goodsSale")]
            public decimal GoodsSale { get; set; }

            /// <summary>
            /// 不可售商品余额
            /// </summary>
            [JsonProperty(PropertyName = "unusedGoodsAmount")]
            public decimal UnusedGoodsAmount { get; set; }

            /// <summary>
            /// 场次影票卡额度剩余
            /// </summary>
            [JsonProperty(PropertyName = "scheduleRemainCount")]
            public int ScheduleRemainCount { get; set; }

            /// <summary>
            /// 同一天影票卡额度剩余
            /// </summary>
            [JsonProperty(PropertyName = "dayRemainCount")]
            public int DayRemainCount { get; set; }

            /// <summary>
            /// 频道类型
            /// </summary>
            [JsonProperty(PropertyName = "hallType")]
            public string HallType { get; set; }

            /// <summary>
            /// 销售场次类型
            /// </summary>
            [JsonProperty(PropertyName = "hallSaleType")]
            public string HallSaleType { get; set; }

            /// <summary>
            /// 销售场次金额
            /// </summary>
            [JsonProperty(PropertyName = "hallSaleAmount")]
            public decimal HallSaleAmount { get; set; }
        }
    }
}
