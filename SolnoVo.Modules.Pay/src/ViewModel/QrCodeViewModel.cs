/*
 * View model for a payment window that shows a QR code for an order and polls the server in the
 * background until the order reaches a final state, the user backs out, or an external-device
 * payment times out. One of the two Start methods runs a polling loop on a worker task after a 10
 * second delay, then closes the window. Back and change-bar first ask for confirmation, then set
 * IsCancel under _resultLock and cancel the order unless a paid result was already recorded. The
 * caller reads Result, IsCancel, IsException, IsChangeBarPay and CardOrderReuslt once the window
 * has closed.
 */
using System;
using ThoughtWorks.QRCode.Codec;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract;
using System.Windows;
using SolnoVo.Infrastructure.LantatoViewModel;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.Pay.ViewModel
{
    internal class QrCodeViewModel : LantatoViewModelBase
    {
        #region Field
        private BitmapSource _bitmapSource;
        private string _qrCode;
        private string _paymentMethodName;
        private decimal _money;
        /// <summary>
        /// Pairs the IsCancel write and Result read in DoBack with the Result writes in both
        /// polling loops, so a paid result and a user cancel cannot both take effect.
        /// </summary>
        private readonly object _resultLock = new object();
        #endregion

        #region Constructor
        public QrCodeViewModel()
        {

        }
        #endregion

        #region Command
        public ICommand BackCommand
        {
            // A new RelayCommand is built on every get, with no can-execute check, so the command
            // is always enabled.
            get { return new RelayCommand(OnBackCommand); }
        }

        public ICommand ChangeBarCommand
        {
            get { return new RelayCommand(OnChangeBarCommand); }
        }

        /// <summary>
        /// Does what Back does, and also persists ThirdPayType = 0 in the user settings and flags
        /// IsChangeBarPay before cancelling.
        /// </summary>
        private void OnChangeBarCommand()
        {
            var result = LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("确定要停止扫码支付吗"), "", MessageBoxButton.YesNo, new string[] { ResourceHelper.ToResourceString("确定"), ResourceHelper.ToResourceString("取消") });
            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            // The setting is saved before DoBack, so if the cancel call then fails, the setting
            // and IsChangeBarPay stay changed while the window stays open.
            var model = Container.GetExportedValue<IDataService>().GetUserSettingModel(true);
            model.ThirdPayType = 0;
            Container.GetExportedValue<IDataService>().SetUserSettingModel(model);
            this.IsChangeBarPay = true;
            DoBack();
        }

        /// <summary>
        /// Set only by OnChangeBarCommand and never reset in this class.
        /// </summary>
        public bool IsChangeBarPay { get; set; }

        private void OnBackCommand()
        {
            var result = LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("确定要停止扫码支付吗"), "", MessageBoxButton.YesNo, new string[] { ResourceHelper.ToResourceString("确定"), ResourceHelper.ToResourceString("取消") });
            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            DoBack();
        }

        /// <summary>
        /// If CancelOrder throws, CloseWindow is skipped: the error is shown and the window stays
        /// open, with IsCancel already true.
        /// </summary>
        private void DoBack()
        {
            try
            {
                // Set before CancelOrder so the background poll leaves its loop on its next pass.
                // Result is true only after a Paid status was seen. A paid order is never
                // cancelled here, and the window simply closes; the lock keeps a poll that sees
                // Paid after this point from reporting an order cancelled here as paid.
                bool isPaid;
                lock (_resultLock)
                {
                    this.IsCancel = true;
                    isPaid = this.Result;
                }
                if (!isPaid)
                {
                    Container.GetExportedValue<IDataService>().CancelOrder(OrderId);
                }
                CloseWindow();
            }
            catch (ApiException ex)
            {
                LantatoDialog.ShowApiMessage(ex);
            }
            catch (Exception ex)
            {
                LantatoDialog.ShowExceptionMessage(ex);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// Returns at once; the worker task closes the window after the loop ends, whatever the
        /// outcome.
        /// </summary>
        public void StartQueryOrderStatus()
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // IsCancel is not checked during this wait, but the loop's first pass checks it
                // before querying the server.
                System.Threading.Thread.Sleep(10000);
                QueryOrderStatus();
                CloseWindow();
            });
        }

        /// <summary>
        /// type 1 confirms a sale order; any other value confirms a charge order.
        /// </summary>
        public void StartQueryOrderStatusForCardOrder(int type = 1)
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(10000);
                QueryOrderStatusForCardOrder(type);
                CloseWindow();
            });
        }

        /// <summary>
        /// Polls every 2 seconds until the order is paid, cancelled or refunded, or the user
        /// cancels. Returns true only when the server reports Paid before Back. When QrCode is
        /// empty, the payment comes from an external device and the order is cancelled once the
        /// count passes 120000 ms. With a QR code shown, there is no timeout and polling only stops
        /// on a server state or IsCancel.
        /// </summary>
        public bool QueryOrderStatus()
        {
            try
            {
                // count sums only the 2000 ms sleeps, not the time spent in server calls. After 60
                // sleeps it is 120000, which is not greater than the limit. After 61 sleeps it is
                // 122000, so the timeout fires at the start of pass 62, about two minutes plus the
                // 10 s start delay.
                int count = 0;
                // Reset so that a value from an earlier run cannot leak into this one.
                this.Result = false;
                while (true)
                {
                    // Checked only at the top of each pass, so a Back during a sleep is noticed
                    // when that sleep ends.
                    if (this.IsCancel)
                    {
                        this.Result = false;
                        break;
                    }

                    // The timeout applies only when QrCode is null or whitespace.
                    if (string.IsNullOrWhiteSpace(this.QrCode) && count > 120000)
                    {
                        //外接设备支付，启用自动取消订单
                        //订单超时时间为2分钟
                        CancelOrder();
                        break;
                    }

                    // The status query uses OutId and OrderCategory, while cancelling uses
                    // OrderId, so all three must be set before polling starts.
                    var orderStatus = Container.GetExportedValue<IDataService>().GetOrderStatusInfo(this.OutId, this.OrderCategory);
                    if (orderStatus == OrderStatus.ORDER_SUCCESS)
                    {
                        lock (_resultLock)
                        {
                            this.Result = !this.IsCancel;
                        }
                        break;
                    }
                    else if (orderStatus == OrderStatus.ORDER_CANCEL || orderStatus == OrderStatus.REFUND_SUCCESS || orderStatus == OrderStatus.REFUNDING)
                    {
                        break;
                    }

                    System.Threading.Thread.Sleep(2000);
                    count += 2000;
                }

            }
            catch (ApiException ex)
            {
                // Result is still false here, because the only place that sets it true is followed
                // directly by a break. The order is auto-cancelled only in external-device mode; a
                // shown QR code leaves the order as it is.
                LantatoDialog.ShowApiMessage(ex);
                if (string.IsNullOrWhiteSpace(this.QrCode))
                {
                    CancelOrder();
                }
            }
            catch (Exception ex)
            {
                LantatoDialog.ShowExceptionMessage(ex);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                if (string.IsNullOrWhiteSpace(this.QrCode))
                {
                    CancelOrder();
                }
            }

            return this.Result;
        }

        /// <summary>
        /// Same loop as QueryOrderStatus, but it confirms by OrderId, keeps the last server
        /// response in CardOrderReuslt, and on errors only sets IsException, without a dialog or a
        /// cancel.
        /// </summary>
        public bool QueryOrderStatusForCardOrder(int type = 1)
        {
            try
            {
                int count = 0;
                this.Result = false;
                while (true)
                {
                    if (this.IsCancel)
                    {
                        this.Result = false;
                        break;
                    }

                    if (string.IsNullOrWhiteSpace(this.QrCode) && count > 120000)
                    {
                        //外接设备支付，启用自动取消订单
                        //订单超时时间为2分钟
                        CancelOrder();
                        break;
                    }

                    if (type == 1)
                    {
                        this.CardOrderReuslt = Container.GetExportedValue<IDataService>().ConfirmSaleOrder(OrderId);
                    }
                    else
                    {
                        this.CardOrderReuslt = Container.GetExportedValue<IDataService>().ConfirmChargeOrder(OrderId);
                    }
                    // A null response counts as pending. OrderProcessType must match "SUCCESS" or
                    // "FAILURE" exactly to end the loop; any other value keeps polling.
                    if (this.CardOrderReuslt != null)
                    {
                        if (this.CardOrderReuslt.OrderProcessType == "SUCCESS")
                        {
                            lock (_resultLock)
                            {
                                this.Result = !this.IsCancel;
                            }
                            break;
                        }
                        else if (this.CardOrderReuslt.OrderProcessType == "FAILURE")
                        {
                            break;
                        }
                    }

                    System.Threading.Thread.Sleep(2000);
                    count += 2000;
                }

            }
            catch (ApiException)
            {
                // Not logged and not shown here; the caller learns of the error only through
                // IsException, which this class never resets.
                IsException = true;
            }
            catch (Exception ex)
            {
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                IsException = true;
            }

            return this.Result;
        }

        /// <summary>
        /// Errors are shown and swallowed. Result is false on every branch, so the timeout path
        /// returns false whether or not the cancel succeeded.
        /// </summary>
        private void CancelOrder()
        {
            try
            {
                Container.GetExportedValue<IDataService>().CancelOrder(OrderId);
                this.Result = false;
            }
            catch (ApiException ex)
            {
                LantatoDialog.ShowApiMessage(ex);
                this.Result = false;
            }
            catch (Exception ex)
            {
                LantatoDialog.ShowExceptionMessage(ex);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                this.Result = false;
            }
        }
        #endregion

        #region Property
        /// <summary>
        /// 去服务器查询的结果
        /// </summary>
        public bool Result { get; set; }
        /// <summary>
        /// 取消
        /// </summary>
        public bool IsCancel { get; set; }
        /// <summary>
        /// 查询发生异常
        /// </summary>
        public bool IsException { get; set; }
        /// <summary>
        /// 订单Id
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 第三方订单Id
        /// </summary>
        public string OutId { get; set; }
        /// <summary>
        /// 卡券订单处理结果
        /// </summary>
        public CardOrderResultModel CardOrderReuslt { get; set; }
        /// <summary>
        /// 订单类型
        /// </summary>
        public int OrderCategory { get; set; }
        /// <summary>
        /// 二维码
        /// </summary>
        public string QrCode
        {
            get { return _qrCode; }
            // An empty or whitespace value is stored but leaves the previous bitmap in place, and
            // it switches the polling loops into external-device mode with the two-minute timeout.
            set
            {
                _qrCode = value;
                if (!string.IsNullOrWhiteSpace(_qrCode))
                {
                    try
                    {
                        this.BitmapSource = Helper.QrCodeHelper.CreateQrCode(_qrCode);                     
                    }
                    catch (Exception ex)
                    {
                        // The value stays stored even when rendering fails, so polling still runs
                        // without a visible code.
                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("二维码生成失败"), "", MessageBoxButton.OK, null);
                        Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    }                   
                }
            }
        }

        public decimal Money
        {
            get
            {
                return _money;
            }
            set
            {
                // A notification is raised only on a real change; PaymentMethodName and
                // BitmapSource follow the same pattern, while QrCode raises none for itself.
                if (_money != value)
                {
                    this._money = value;
                    RaisePropertyChanged(() => this.Money);
                }
            }
        }

        public string PaymentMethodName
        {
            get
            {
                return _paymentMethodName;
            }
            set
            {
                if (_paymentMethodName != value)
                {
                    this._paymentMethodName = value;
                    RaisePropertyChanged(() => this.PaymentMethodName);
                }
            }
        }

        public BitmapSource BitmapSource
        {
            get { return _bitmapSource; }
            set
            {
                // Compares by reference, so a newly rendered bitmap always notifies.
                if (_bitmapSource != value)
                {
                    _bitmapSource = value;
                    RaisePropertyChanged(() => this.BitmapSource);
                }
            }
        }
        #endregion
    }
}
