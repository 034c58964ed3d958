namespace SolnoVo.Modules.Pay.Model
{
    /// <summary>
    /// 物品积分抵值Model
    /// </summary>
    internal class GoodIntegralExchangeObservableModel : IntegralExchangeObservableModel
    {
        /// <summary>
        /// 购物车Model
        /// </summary>
        public GoodShoppingCartModel GoodModel { get; set; }
    }
}
