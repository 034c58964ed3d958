/*
 * Empty type; any response fields bound to it are dropped.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    public class ResetCardPasswordResponse
    {
        
    }
}
