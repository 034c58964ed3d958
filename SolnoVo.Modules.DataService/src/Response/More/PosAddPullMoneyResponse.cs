/*
 * An empty internal type; every bound field is dropped.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.More
{
    class PosAddPullMoneyResponse
    {
    }
}
