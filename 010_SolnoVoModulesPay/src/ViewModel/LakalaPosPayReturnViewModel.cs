using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.PosService;
using SolnoVo.Infrastructure.Helper;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// Runs a revoke or refund on the Lakala terminal, offering retry like the UMS one. Mode 1 is a
    /// bank card payment (application type "1"), otherwise a QR payment ("9").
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
            get { return PayMode == 1 ? "1" : "9"; }
        }

        protected override void WriteTranLog(string tranType, string payCode, string trace, decimal amount)
        {
            Container.GetExportedValue<ILogService>().WriteLakalaTranLog(tranType, payCode, trace, amount, "用户取消重试", "");
        }

        private void SetTips(int mode)
        {
            if (mode == 1)
            {
                MessageTips2 = ResourceHelper.ToResourceString("请在拉卡拉POS机操作刷卡退款");
            }
        }
    }
}
