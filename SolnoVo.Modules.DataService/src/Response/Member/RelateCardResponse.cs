/*
 * A memberless type; Newtonsoft.Json ignores every field bound to it.
 */
using SolnoVo.Modules.DataService.Common;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    public class RelateCardResponse
    {

    }
}
