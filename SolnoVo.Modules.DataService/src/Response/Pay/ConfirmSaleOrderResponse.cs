namespace SolnoVo.Modules.DataService.Response.Pay
{
    /// <summary>
    /// 与确认充值订单的应答同形
    /// </summary>
    class ConfirmSaleOrderResponse : ConfirmChargeOrderResponse
    {
    }
}
