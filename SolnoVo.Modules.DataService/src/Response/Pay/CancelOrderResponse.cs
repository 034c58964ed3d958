/*
 * An empty internal type; any fields bound to it are ignored.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Pay
{
    class CancelOrderResponse
    {
    }
}
