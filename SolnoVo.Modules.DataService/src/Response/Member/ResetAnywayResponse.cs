/*
 * Has no members, so deserializing into it keeps no fields.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    public class ResetAnywayResponse
    {
        
    }
}
