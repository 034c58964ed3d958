/*
 * No members, so Newtonsoft.Json keeps nothing bound to it.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    public class VerifyCodeResponse
    {
        
    }
}
