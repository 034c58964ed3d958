namespace SolnoVo.Modules.Pay.Model
{
    /// <summary>
    /// 座位积分抵值Model
    /// </summary>
    internal class SeatIntegralExchangeObservableModel : IntegralExchangeObservableModel
    {
        /// <summary>
        /// 购物车Model
        /// </summary>
        public ShoppingCartSeatModel SeatModel { get; set; }
    }
}
