/*
 * No members; Newtonsoft.Json drops any field bound to this type.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    public class LossResponse
    {
        
    }
}
