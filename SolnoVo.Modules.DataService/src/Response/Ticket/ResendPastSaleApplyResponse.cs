namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// 重发补票响应值
    /// </summary>
    internal class ResendPastSaleApplyResponse
    {
    }
}
