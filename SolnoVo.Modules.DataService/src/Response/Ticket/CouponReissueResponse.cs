/*
 * No properties, so every key of a payload read into it is ignored.
 */
namespace SolnoVo.Modules.DataService.Response.Ticket
{
    class CouponReissueResponse
    {
    }
}
