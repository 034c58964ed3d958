namespace SolnoVo.Contract.Models.Good
{
    /// <summary>
    /// 选择商品模式枚举
    /// </summary>
    public enum SaleGoodMode
    {
        /// <summary>
        /// 销售商品模式：用于自助售卖机已经支付过的商品兑换相关
        /// </summary>
        Sale = 1,
        /// <summary>
        /// 订面包模式：到柜台订面包相关
        /// </summary>
        Order = 2
    }
}
