/*
 * Internal and memberless, so Newtonsoft.Json discards all bound fields.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    class ResetChipCodeResponse
    {
    }
}
