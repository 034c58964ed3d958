/*
 * No members, so Newtonsoft.Json discards every field bound to it.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.More
{
    class SaveShiftBlindSettlementResponse
    {
        
    }
}
