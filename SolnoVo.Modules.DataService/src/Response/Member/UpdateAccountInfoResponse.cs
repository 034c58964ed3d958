/*
 * Memberless internal type; every field bound to it is discarded.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    class UpdateAccountInfoResponse
    {
    }
}
