/*
 * No members; every field of a response bound here is ignored.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    public class SendUpdatePasswordVerificationCodeResponse
    {
        
    }
}
