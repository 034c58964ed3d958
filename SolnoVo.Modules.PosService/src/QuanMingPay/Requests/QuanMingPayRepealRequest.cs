/*
 * Describes a repeal of an earlier transaction. It supplies the common app type, the repeal
 * transaction code and the original POS trace number, all through overrides that the base request
 * declares.
 */
using SolnoVo.Modules.PosService.QuanMingPay.Responses;

namespace SolnoVo.Modules.PosService.QuanMingPay.Requests
{
    /// <summary>
    /// 当笔撤销请求
    /// </summary>
    public class QuanMingPayRepealRequest : QuanMingPayRequestBase<QuanMingPayResponse>
    {
        protected override string InternelAppType
        {
            get { return APP_TYPE_COMMON; }
        }

        protected override string InternelTrans
        {
            get { return TRANS_REPEAL; }
        }

        /// <summary>
        /// 原交易POS流水号
        /// </summary>
        public string OiginalTrace { get; set; }

        protected override string InternelOiginalTrace
        {
            get { return OiginalTrace; }
        }
    }
}
