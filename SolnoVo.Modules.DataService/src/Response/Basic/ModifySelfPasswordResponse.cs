/*
 * Empty reply type for a self password change, with no fields read.
 */
namespace SolnoVo.Modules.DataService.Response.Basic
{
    using Newtonsoft.Json;

    internal class ModifySelfPasswordResponse
    {
    }
}
