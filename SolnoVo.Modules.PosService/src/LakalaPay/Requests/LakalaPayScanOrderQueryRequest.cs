/*
 * Requests a scan order query with code 45. No OutId is set, so that field is sent as spaces. The
 * reply is parsed as LakalaPayConsumeResponse, whose order number QueryPayStatus compares with its
 * caller's.
 */
using SolnoVo.Modules.PosService.LakalaPay.Responses;

namespace SolnoVo.Modules.PosService.LakalaPay.Requests
{
    /// <summary>
    /// 拉卡拉扫码订单查询
    /// </summary>
    public class LakalaPayScanOrderQueryRequest : LakalaPayRequestBase<LakalaPayConsumeResponse>
    {
        protected override string InternelAppType
        {
            get
            {
                return "";
            }
        }

        protected override string InternelTrans
        {
            get
            {
                return TRANS_SCAN_ORDER_QUERY;
            }
        }
    }
}
