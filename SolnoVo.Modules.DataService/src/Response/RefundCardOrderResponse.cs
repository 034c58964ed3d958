/*
 * Declares no members, so any JSON read into it keeps nothing.
 */
namespace SolnoVo.Modules.DataService.Response
{
    public class RefundCardOrderResponse
    {
    }
}
