/*
 * Has no members; any response fields deserialized into it are dropped.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Good
{
    class RefundGoodsResponse
    {
    }
}
