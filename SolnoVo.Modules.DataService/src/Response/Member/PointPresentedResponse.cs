/*
 * Empty reply type: the call's result carries no fields to read.
 */
namespace SolnoVo.Modules.DataService.Response.Member
{
    class PointPresentedResponse
    {
    }
}
