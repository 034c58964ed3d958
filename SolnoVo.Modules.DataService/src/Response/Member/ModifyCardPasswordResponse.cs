/*
 * Empty type, so every field in a response bound to it is discarded.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    public class ModifyCardPasswordResponse
    {
        
    }
}
