/*
 * Revokes an earlier consume. AppType "1" selects the bank-card revoke code 01, and any other
 * value selects the scan revoke code 41. OiginalTrace fills the trace field and stays null
 * (spaces) when Revoke works by order number.
 */
using SolnoVo.Modules.PosService.LakalaPay.Responses;

namespace SolnoVo.Modules.PosService.LakalaPay.Requests
{
    /// <summary>
    /// 消费撤销
    /// </summary>
    public class LakalaPayRepealRequest : LakalaPayRequestBase<LakalaPayResponse>
    {
        protected override string InternelAppType
        {
            get
            {
                return AppType;
            }
        }

        protected override string InternelTrans
        {
            get
            {
                return AppType == "1" ? TRANS_BANKCARD_REPEAL : TRANS_SCAN_REPEAL;
            }
        }

        protected override string InternelOiginalTrace
        {
            get
            {
                return OiginalTrace;
            }
        }

        public string OiginalTrace { get; set; }

        public string AppType { get; set; }
    }
}
