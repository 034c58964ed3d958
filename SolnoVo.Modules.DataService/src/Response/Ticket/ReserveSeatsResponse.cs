namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// 预定座位响应值
    /// </summary>
    internal class ReserveSeatsResponse
    {
    }
}
