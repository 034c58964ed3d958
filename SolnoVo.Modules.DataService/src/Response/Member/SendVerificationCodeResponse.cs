/*
 * Empty type, so Newtonsoft.Json keeps none of the fields bound to it.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    public class SendVerificationCodeResponse
    {
    }
}
