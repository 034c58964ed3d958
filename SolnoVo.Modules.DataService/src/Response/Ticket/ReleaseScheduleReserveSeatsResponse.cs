namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// 选场取消预定座位响应值
    /// </summary>
    internal class ReleaseScheduleReserveSeatsResponse
    {
    }
}
