/*
 * Returns money through a POS device. One constructor revokes a transaction by its trace, the
 * other refunds an amount against a pay code. Each constructor sets the title and two tip messages
 * by mode, then at once starts a background loop that calls the POS until it succeeds or the
 * cashier declines to retry. Pos, AppType and WriteTranLog are virtual, so a subclass can use
 * another device, app type or log. Result exposes the last POS response, successful or not, once
 * the loop ends.
 */
using System.Windows;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.PosService;
using SolnoVo.Contract.Models.Pos;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;

namespace SolnoVo.Modules.Pay.ViewModel
{
    public class UmsPosPayReturnViewModel : LantatoViewModelBase
    {

        private int _payMode;

        private decimal _payAmount;

        private string _title;

        private string _payCode;

        private string _trace;

        private decimal _refundAmount;

        private bool _showOperationButton;
        private bool isRefundBusy;
        #region 属性

        /// <summary>
        /// Defaults to Sale, but both constructors overwrite it with Revoke or Refund.
        /// </summary>
        private TransTypeEnum _transType = TransTypeEnum.Sale;

        private string _messageTips1 = string.Empty;
        public string MessageTips1
        {
            get { return _messageTips1; }
            set { Set(() => MessageTips1, ref _messageTips1, value); }
        }

        private string _messageTips2 = string.Empty;
        public string MessageTips2
        {
            get { return _messageTips2; }
            set { Set(() => MessageTips2, ref _messageTips2, value); }
        }

        /// <summary>
        /// Read-only and set only by the constructors. Unlike the tips, the title text is not
        /// passed through ResourceHelper.
        /// </summary>
        public string Title
        {
            get { return _title; }
        }

        public TransTypeEnum TransType
        {
            get { return _transType; }
            set { Set(() => TransType, ref _transType, value); }
        }

        public int PayMode
        {
            get { return _payMode; }
            set { Set(() => PayMode, ref _payMode, value); }
        }
      

        public bool ShowOperationButton
        {
            get { return _showOperationButton; }
            set { Set(() => ShowOperationButton, ref _showOperationButton, value); }
        }
        public bool IsRefundBusy
        {
            get { return isRefundBusy; }
            set { Set(() => IsRefundBusy,ref isRefundBusy, value); }
        }
        public PosRefundResultModel Result { get; private set; }

        #endregion

        #region 构造函数

        //撤单
        public UmsPosPayReturnViewModel(int mode, string trace)
        {
            TransType = TransTypeEnum.Revoke;
            _payMode = mode;
            _title = "下单失败退款";
            _trace = trace;
            // Backing fields are written directly here, so no change notification is raised for
            // these initial values.
            _messageTips1 = ResourceHelper.ToResourceString("下单失败");
            // Mode 0 shows an in-progress tip. Any other mode tells the cashier to complete the
            // refund on the POS terminal.
            if (mode == 0)
            {
                _messageTips2 = ResourceHelper.ToResourceString("退款中");
            }
            else
            {
                _messageTips2 = ResourceHelper.ToResourceString("请在全民付POS机操作刷卡退款");
            }
            // Starts the revoke loop and returns without waiting, so the constructor finishes
            // while the POS call may still be running.
            RunPosPayRevokeTask();
        }

        //退款
        public UmsPosPayReturnViewModel(int mode, string payCode, decimal refundAmount)
        {
            TransType = TransTypeEnum.Refund;
            _payMode = mode;
            _payCode = payCode;
            _refundAmount = refundAmount;
            _title = "退款";
            if (mode == 0)
            {
                _messageTips1 = ResourceHelper.ToResourceString("该订单使用全民付扫码支付");
                _messageTips2 = ResourceHelper.ToResourceString("退款中");
            }
            else
            {
                _messageTips1 = ResourceHelper.ToResourceString("该订单使用全民付刷卡支付");
                _messageTips2 = ResourceHelper.ToResourceString("请在全民付POS机操作刷卡退款");
            }
            RunPosPayReturnTask();
        }

        #endregion
        public ICommand BackCommand
        {
            get
            {
                return new RelayCommand(CloseWindow);
            }
        }

        #region 方法

        /// <summary>
        /// 退款/撤单所用的POS
        /// </summary>
        protected virtual IPos Pos
        {
            // Resolves the device from the service on every read, so each retry fetches it again.
            get { return Container.GetExportedValue<IPosService>().GetQuanMingPayPos(); }
        }

        /// <summary>
        /// 传给POS的应用类型
        /// </summary>
        protected virtual string AppType
        {
            // Sends an empty app type by default. Subclasses override this to pass their own
            // value.
            get { return ""; }
        }

        /// <summary>
        /// 记录收银员取消重试的交易日志
        /// </summary>
        protected virtual void WriteTranLog(string tranType, string payCode, string trace, decimal amount)
        {
            // Logs the transaction with a fixed cancel-retry reason and an empty last argument.
            Container.GetExportedValue<ILogService>().WriteUmsTranLog(tranType, payCode, trace, amount, "用户取消重试", "");
        }

        private void RunPosPayRevokeTask()
        {
            Task.Factory.StartNew(() =>
            {
               
                // Shows the busy indicator only in mode 0. In other modes the cashier works on the
                // POS itself while the call runs.
                IsRefundBusy = _payMode == 0;
                try
                {
                    while (true)
                    {
                        // Retries reuse the same trace, so every attempt targets the same original
                        // transaction.
                        Result = Pos.Revoke(_trace, AppType);
                        if (Result.IsSuccess)
                        {
                            CloseWindow();
                            break;
                        }
                        // Minimizes the window while the retry dialog is open. It is restored only
                        // if the cashier chooses Retry.
                        WindowState = WindowState.Minimized;
                        var dialogResult = LantatoDialog.ShowMutiMessage(ResourceHelper.ToResourceString("退款失败"), Result.Message, "", "", MessageBoxButton.YesNo, new[] {ResourceHelper.ToResourceString("重试"), ResourceHelper.ToResourceString("关闭") }, null,true);
                        // Set after the first failure and never reset, so the button stays visible
                        // for the rest of the dialog's life.
                        ShowOperationButton = true;
                        // Any answer other than Yes, including Close, logs the cancel and closes.
                        // Result then holds the last failed response.
                        if (dialogResult != MessageBoxResult.Yes)
                        {
                            WriteTranLog("撤单", "", _trace, 0);
                            CloseWindow();
                            break;
                        }
                        WindowState = WindowState.Normal;

                    }
                }
                catch (Exception ex)
                {
                    // An exception ends the loop without closing the window. The error is logged
                    // and shown, and IsRefundBusy is cleared in finally.
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    LantatoDialog.ShowExceptionMessage(ex);
                }
                finally
                {
                    IsRefundBusy = false;
                }
            });
        }
        private void RunPosPayReturnTask()
        {
            Task.Factory.StartNew(() =>
            {
                IsRefundBusy = _payMode == 0;
                try
                {
                    // One trace is generated before the loop and reused for every retry of this
                    // refund, so repeated attempts carry the same trace.
                    var trace = System.Guid.NewGuid().ToString("N");
                    while (true)
                    {
                        Result = Pos.Refund(trace, _payCode, _refundAmount, AppType);
                        if (Result.IsSuccess)
                        {
                            CloseWindow();
                            break;
                        }
                        WindowState = WindowState.Minimized;
                        var dialogResult = LantatoDialog.ShowMutiMessage(ResourceHelper.ToResourceString("退款失败，请重试"), Result.Message, "", "", MessageBoxButton.YesNo, new[] {ResourceHelper.ToResourceString("重试"), ResourceHelper.ToResourceString("关闭") }, null,true);
                        ShowOperationButton = true;
                        if (dialogResult != MessageBoxResult.Yes)
                        {
                            // The refund log passes the pay code and amount with an empty trace.
                            // The revoke log instead passes the trace with a zero amount.
                            WriteTranLog("退款", _payCode, "", _refundAmount);
                            CloseWindow();
                            break;
                        }
                        WindowState = WindowState.Normal;

                    }
                }
                catch (Exception ex)
                {
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    LantatoDialog.ShowExceptionMessage(ex);
                }
                finally
                {
                    IsRefundBusy = false;
                }
            });
        }
        #endregion
    }
}
