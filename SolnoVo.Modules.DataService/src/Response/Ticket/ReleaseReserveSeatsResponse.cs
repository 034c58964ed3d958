namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// 取消预定座位响应值
    /// </summary>
    internal class ReleaseReserveSeatsResponse
    {
    }
}
