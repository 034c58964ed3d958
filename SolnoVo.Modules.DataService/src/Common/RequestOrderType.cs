/*
 * Order types for goods orders, numbered 0 and 1 in declaration order.
 */
namespace SolnoVo.Modules.DataService.Common
{
    /// <summary>
    /// 卖品下单的订单类型
    /// </summary>
    public enum RequestOrderType
    {
        SaleGoodsExchange,
        SaleGoodsSynchronize
    }
}
