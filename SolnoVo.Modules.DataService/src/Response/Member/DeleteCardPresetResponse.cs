/*
 * An empty type; Newtonsoft.Json ignores every field bound to it.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    class DeleteCardPresetResponse
    {
        
    }
}
