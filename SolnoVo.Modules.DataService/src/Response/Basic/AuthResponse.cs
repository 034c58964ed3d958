/*
 * An empty response type for authorization logout; it has no properties, so no field of the reply
 * is kept.
 */
namespace SolnoVo.Modules.DataService.Response.Basic
{
    /// <summary>
    /// 授权登出响应类
    /// </summary>
    internal class AuthResponse
    {
        public AuthResponse()
        {
        }
    }
}
