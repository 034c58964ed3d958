namespace SolnoVo.Contract.Models.Member
{
    /// <summary>
    /// 会员卡类型
    /// </summary>
    public enum CardTypeEnum
    {
        /// <summary>
        /// 储值
        /// </summary>
        DEPOSIT = 0,

        /// <summary>
        /// 礼品
        /// </summary>
        GIFT = 1,

        /// <summary>
        /// 权益
        /// </summary>
        BENEFIT = 2,

        /// <summary>
        /// 计次
        /// </summary>
        METER = 3,

        /// <summary>
        /// Aystar卡
        /// </summary>
        AystarCard = 4,
        ConsumeCard,
        ConsumeAndCouponCard,
        MarketingProductCard,
        MemberColumnar,
        MemberPoint
    }
}
