/*
 * An empty response type for logout; it holds no properties, so nothing from the reply is kept.
 */
namespace SolnoVo.Modules.DataService.Response.Basic
{
    /// <summary>
    /// 登出响应类
    /// </summary>
    internal class LogoutResponse
    {
        public LogoutResponse()
        {
        }
    }
}
