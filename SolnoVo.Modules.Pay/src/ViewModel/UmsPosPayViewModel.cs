/*
 * Pays PayAmount through the same POS device. RunPosPayTask overrides the base step and, on a
 * background task with a fresh trace, pays by QR code when Mode is 0 or by bank card otherwise,
 * storing the response in Result.
 */
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.PosService;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Modules.Pay.View;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace SolnoVo.Modules.Pay.ViewModel
{
    public class UmsPosPayViewModel : MisPosPayBaseViewModel
    {

        #region 构造函数
        #endregion

        public UmsPosPayViewModel(int mode, decimal payAmount, string title)
            : base(mode, payAmount, title)
        {
        }

        #region 方法

        /// <summary>
        /// 支付所用的POS
        /// </summary>
        protected virtual IPos Pos
        {
            // Resolves the device from the service on each read. Subclasses may override it to pay
            // through another device.
            get { return Container.GetExportedValue<IPosService>().GetQuanMingPayPos(); }
        }

        protected override void RunPosPayTask()
        {
            Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // A new trace is made for each call of this method, so no two payment
                        // attempts share one.
                        string trace = System.Guid.NewGuid().ToString("N");
                        if (Mode == 0)
                        {
                            Result = Pos.QrCodePay(trace, PayAmount);
                        }
                        else
                        {
                            Result = Pos.BankCardPay(trace, PayAmount);
                        }
                    }
                    finally
                    {
                        // Closes the window whether the call succeeds, fails or throws. An
                        // exception is not caught here, so it stays in the faulted task, and this
                        // call does not assign Result.
                        CloseWindow();
                    }
                });
        }

        #endregion
    }
}
