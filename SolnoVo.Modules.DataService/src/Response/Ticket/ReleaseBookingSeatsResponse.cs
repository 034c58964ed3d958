namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// 取消预约座位响应值
    /// </summary>
    internal class ReleaseBookingSeatsResponse
    {
    }
}
