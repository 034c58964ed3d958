namespace SolnoVo.Contract.Models.Pay
{
    /// <summary>
    /// 价格类型
    /// </summary>
    public enum MerchandisePriceType
    {
        /// <summary>
        /// 积分价
        /// </summary>
        POINT, 
        /// <summary>
        /// 会员卡价
        /// </summary>
        CARD,
        /// <summary>
        /// 次数（价格不以分计）
        /// </summary>
        UseCount
    }
}
