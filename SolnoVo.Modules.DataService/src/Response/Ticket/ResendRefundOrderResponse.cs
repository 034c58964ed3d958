namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// 重发退票响应值
    /// </summary>
    internal class ResendRefundOrderResponse
    {
    }
}
