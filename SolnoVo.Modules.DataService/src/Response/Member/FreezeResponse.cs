namespace SolnoVo.Modules.DataService.Response.Member
{
    /// <summary>
    /// 冻结解冻响应实体
    /// </summary>
    public class FreezeResponse
    {
    }
}
