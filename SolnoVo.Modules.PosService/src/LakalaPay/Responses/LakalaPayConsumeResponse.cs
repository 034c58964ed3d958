namespace SolnoVo.Modules.PosService.LakalaPay.Responses
{
    /// <summary>
    /// 拉卡拉二维码消费及扫码订单查询应答
    /// </summary>
    public class LakalaPayConsumeResponse : LakalaPayResponse
    {
    }
}
