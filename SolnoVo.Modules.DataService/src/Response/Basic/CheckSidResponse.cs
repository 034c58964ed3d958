/*
 * An empty response type for the Sid check; with no properties, no value of the reply is kept.
 */
namespace SolnoVo.Modules.DataService.Response.Basic
{
    /// <summary>
    /// 授权Sid响应类
    /// </summary>
    internal class CheckSidResponse
    {
        public CheckSidResponse()
        {
        }
    }
}
