using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.PosService;
using SolnoVo.Contract.Models.Pos;
using SolnoVo.Infrastructure.Helper;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// Runs a revoke or refund on the Lakala terminal, offering retry like the UMS one. Mode 0 is a
    /// QR payment (application type "9"), otherwise a bank card payment ("1").
    /// </summary>
    public class LakalaPosPayReturnViewModel : UmsPosPayReturnViewModel
    {
        //撤单
        public LakalaPosPayReturnViewModel(int mode, string batchIdTrace)
            : base(mode, batchIdTrace)
        {
            SetTips(mode);
        }

        //退款
        public LakalaPosPayReturnViewModel(int mode, string payCode, decimal refundAmount)
            : base(mode, payCode, refundAmount)
        {
            SetTips(mode);
        }

        protected override IPos Pos
        {
            get { return Container.GetExportedValue<IPosService>().GetLakalaPayPos(); }
        }

        protected override string AppType
        {
            get { return PayMode == 0 ? "9" : "1"; }
        }

        protected override void WriteTranLog(string tranType, string payCode, string trace, decimal amount)
        {
            Container.GetExportedValue<ILogService>().WriteLakalaTranLog(tranType, payCode, trace, amount, "用户取消重试", "");
        }

        /// <summary>
        /// The UMS constructor words the tips for its own terminal; these name this one.
        /// </summary>
        private void SetTips(int mode)
        {
            if (TransType == TransTypeEnum.Refund)
            {
                MessageTips1 = ResourceHelper.ToResourceString(mode == 0 ? "该订单使用拉卡拉扫码支付" : "该订单使用拉卡拉刷卡支付");
            }
            if (mode != 0)
            {
                MessageTips2 = ResourceHelper.ToResourceString("请在拉卡拉POS机操作刷卡退款");
            }
        }
    }
}
