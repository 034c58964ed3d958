/*
 * Shows one goods order and carries out its refund. The constructor keeps the passed order and
 * starts GetOrderInfo, a background task that reloads the order from the data service, reads
 * whether the user may refund by cash, and writes the status text. The two refund-mode flags, the
 * status text and IsShowRefundView each call CountMoney, which rebuilds RefundPaymentList from the
 * order's payments. That list feeds the member-card check, the confirmation dialog and the refund
 * request. A confirmed refund runs on another task that opens the cash box, prints receipts,
 * starts online POS refund dialogs, shows success and closes with IsClosedByRefund set.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Input;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract;
using SolnoVo.Contract.CustomException;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using System.Threading.Tasks;
using SolnoVo.Modules.Good.View;
using SolnoVo.Infrastructure.Helper;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Contract.Models.More;
using SolnoVo.Infrastructure.Assist;
namespace SolnoVo.Modules.Good.ViewModel
{
    public class RefundGoodOrderInfoViewModel : LantatoViewModelBase
    {
        private GoodOrderInfoModel _goodOrderInfoModel = null;
        private Boolean _isRefundByOriginal = false;
        private List<PaymentWayModel> _refundPaymentList = null;
        private Boolean _isRefundByCash = false;
        private Boolean _isShowRefundView = false;
        private String _workstationName;
        private Boolean _showOrderStatusIcon;
        /// <summary>
        /// Starts true so cash refund stays selectable until GetOrderInfo has read the user right.
        /// </summary>
        private Boolean _isEnabledRefundByCash = true;
        private String _orderStatus;
        private Boolean _onlyRefundByOriginal;
        /// <summary>
        /// A null order returns at once: nothing loads, and the refund command stays disabled
        /// because the model is null.
        /// </summary>
        public RefundGoodOrderInfoViewModel(GoodOrderInfoModel orderInfo)
        {
            if (orderInfo == null)
            {
                return;
            }
            this._goodOrderInfoModel = orderInfo;

            // When this turns true, the setter runs CountMoney; with no refund mode chosen yet,
            // that makes RefundPaymentList an empty list rather than null.
            this.IsShowRefundView = (this._goodOrderInfoModel.OrderStatus == ResourceHelper.ToResourceString("下单成功") || this._goodOrderInfoModel.OrderStatus == ResourceHelper.ToResourceString("待取货") || this._goodOrderInfoModel.OrderStatus == ResourceHelper.ToResourceString("已取货"));

            // The order id is passed as the lookup key, and the reload replaces the model handed
            // in.
            this.GetOrderInfo(orderInfo.OrderId);
        }

        public ICommand RefundGoodCommand
        {
            get
            {
                return new RelayCommand(OnRefundGoodCommand, OnCanRefundGoodCommand);
            }
        }

        /// <summary>
        /// Runs the lookup on a worker thread and writes the results through the bound setters;
        /// IsBusy is cleared in finally on every exit.
        /// </summary>
        private void GetOrderInfo(String takeNo)
        {
            this.IsBusy = true;

            Task.Factory.StartNew(() =>
                {
                    try
                    {
                        this.GoodOrderInfoModel = Global.Container.GetExportedValue<IDataService>().GetGoodsOrderInfo(takeNo);
                        // Holding this right disables cash refund; it is read before the null
                        // check, so it applies even when no order is found.
                        this.IsEnabledRefundByCash = !Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_OTHERS_GOODS_ONLY_REFUNDBYORIGINAL");


                        if (this.GoodOrderInfoModel == null)
                        {

                            LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("订单号或者取货码不存在"), "", MessageBoxButton.OK);
                            return;
                        }
                        // Only a successful order reaches the two status texts that allow a
                        // refund; the pickup state decides which one it gets.
                        if (this.GoodOrderInfoModel.Status == SolnoVo.Contract.Models.Pay.OrderStatus.ORDER_SUCCESS)
                        {
                            // Pickup state comes from the first goods line only; an empty
                            // GoodsList makes First throw, which the general catch shows and logs.
                            if (this.GoodOrderInfoModel.GoodsList.First().PickupStatus == (Int32)EnumOrderGoodsState.TAKE_GOODS_SUCCESS)
                            {
                                this.OrderStatus = ResourceHelper.ToResourceString("已取货");
                            }
                            else
                            {
                                this.OrderStatus = ResourceHelper.ToResourceString("待取货");
                            }
                            // The row text checked in the constructor comes from the model's own
                            // status keys, so a refundable order is also recognised here.
                            this.IsShowRefundView = true;
                            this.ShowOrderStatusIcon = true;
                        }
                        else if (this.GoodOrderInfoModel.Status == SolnoVo.Contract.Models.Pay.OrderStatus.ORDER_CLOSE)
                        {
                            this.OrderStatus = ResourceHelper.ToResourceString("退单成功");
                            this.ShowOrderStatusIcon = true;
                        }
                        else
                        {
                            // Any other status uses the enum name as the resource key and hides
                            // the icon.
                            this.OrderStatus = ResourceHelper.ToResourceString(this.GoodOrderInfoModel.Status.ToString());
                            this.ShowOrderStatusIcon = false;
                        }
                    }
                    catch (ApiException ex)
                    {
                        LantatoDialog.ShowApiMessage(ex);
                    }
                    catch (Exception ex)
                    {
                        LantatoDialog.ShowExceptionMessage(ex);

                        // API errors are only shown; other exceptions are shown and logged.
                        Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    }
                    finally
                    {
                        this.IsBusy = false;
                    }
                });

        }

        private void OnClearCommand()
        {
            this.GoodOrderInfoModel = null;
            this.RefundPaymentList = null;
            this.IsRefundByCash = false;
            this.IsRefundByOriginal = false;
        }

        /// <summary>
        /// Enabled only when the status text that GetOrderInfo wrote is "awaiting pickup" or
        /// "picked up" and a refund mode is chosen.
        /// </summary>
        private Boolean OnCanRefundGoodCommand()
        {
            if (this._goodOrderInfoModel == null)
            {
                return false;
            }

            return (this.OrderStatus == ResourceHelper.ToResourceString("待取货") || this.OrderStatus == ResourceHelper.ToResourceString("已取货")) && (this.IsRefundByOriginal || this.IsRefundByCash);
        }


        /// <summary>
        /// Runs on the UI thread through the checks and the confirmation dialog; only the refund
        /// request and the steps after it go to a worker task.
        /// </summary>
        private void OnRefundGoodCommand()
        {
            // Without a configured workstation, the refund stops with a message before anything
            // else is checked.
            WorkstationModel workStationModel = Global.Container.GetExportedValue<IDataService>().GetCurrentWorkstationModel();
            if (workStationModel == null)
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("请配置工作站信息"), "", MessageBoxButton.OK);
                return;
            }

            // For a member-card entry in the refund list, unless the
            // no-card config is set, the card read now must match that entry's PayCode, otherwise
            // the refund stops silently.
            PaymentWayModel paymentTypeMemberCard = this.RefundPaymentList.FirstOrDefault(x => x.PaymentMethodCode == PaymentWayCode.CreditCard.ToString());
            if (this.RefundPaymentList != null && paymentTypeMemberCard != null && !Global.Container.GetExportedValue<IDataService>().CheckNoCardConfig(NoCardConfigEnum.Consume))
            {
                CardInfoModel cardInfo = Global.Container.GetExportedValue<IMemberModule>().GetCardInfo();
                if (cardInfo == null || cardInfo.CardNo != paymentTypeMemberCard.PayCode)
                {
                    return;
                }
            }

            // Result is read as soon as ShowStandardDialog returns, so the dialog has to block
            // until it closes; the list shown there is the same one sent with the refund.
            RefundGoodConfirmView view = new RefundGoodConfirmView();
            RefundGoodConfirmViewModel model = new RefundGoodConfirmViewModel();
            model.PaymentWays = this.RefundPaymentList;
            view.DataContext = model;
            view.ShowStandardDialog();
            if (!model.Result)
            {
                return;
            }

            // IsBusy is set before the task and cleared in its finally, whether the refund, the
            // printing or a POS dialog fails.
            this.IsBusy = true;
            Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // A new 32-hex-digit id is made for each attempt. The amount is always the
                        // full sum of the order's payments, whatever the mode: payments of 30 and
                        // 20 send 50, together with the chosen mode and the list CountMoney built.
                        Global.Container.GetExportedValue<IDataService>().RefundGoods(Guid.NewGuid().ToString("N"), this.GoodOrderInfoModel.OrderId, this.GoodOrderInfoModel.PaymentList.Sum(x => x.PayAmount), this.IsRefundByOriginal, this.RefundPaymentList);

                        if (!this.IsRefundByOriginal)
                        {
                            // For a cash refund, the order's payments are replaced by the single
                            // cash entry so the receipt shows it; the original-route lookups below
                            // do not run in that case.
                            this.GoodOrderInfoModel.PaymentList = this.RefundPaymentList;
                        }

                        // The cash box opens after every successful refund call, in either mode.
                        Global.Container.GetExportedValue<IPrinterService>().OpenCashBox();

                        UserSettingModel userSetting = Global.Container.GetExportedValue<IDataService>().GetUserSettingModel();
                        PrintSetModel printSetModel = Global.Container.GetExportedValue<IDataService>().GetPrintSetModel(PrintBillType.Good);
                        // Prints only when printing is on and PrintCount is positive; with
                        // PrintCount 2 the receipt prints twice, and only the last attempt's
                        // result decides the failure message.
                        if (printSetModel != null && printSetModel.IsPrintFlag && printSetModel.PrintCount > 0)
                        {
                            IGoodPrinter goodPrinter = Global.Container.GetExportedValue<IPrinterService>().CreateGoodPrinter();
                            Boolean isSuccessful = false;
                            for (Int32 i = 0; i < printSetModel.PrintCount; i++)
                            {
                                isSuccessful = goodPrinter.PrintGoodSaleCheck(this.GoodOrderInfoModel, isRefund: true, isPickGood: false);
                            }

                            if (!isSuccessful)
                            {
                                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("退货小票打印失败"), "", MessageBoxButton.OK);
                            }
                        }


                        //退款资金预计两个工作日到账
                        Boolean isExistsUms = this.IsRefundByOriginal && this.GoodOrderInfoModel.PaymentList.Exists(x => x.PaymentMethodCode == PaymentWayCode.UMS.ToString() || x.PaymentMethodCode == PaymentWayCode.UMSUNION.ToString() || x.PaymentMethodCode == PaymentWayCode.LAKALA.ToString() || x.PaymentMethodCode == PaymentWayCode.LAKALAUNION.ToString());
                        String tips = String.Empty;
                        if (isExistsUms)
                        {
                            tips = ResourceHelper.ToResourceString("资金将在2个工作日内到账");
                        }

                        //退款操作金融POS
                        if (this.IsRefundByOriginal)
                        {
                            // Only the first online-POS payment of this kind gets a refund dialog;
                            // it is shown through the UI dispatcher because this code runs on the
                            // worker task, and Invoke waits for it to return.
                            PaymentWayModel umsPayment = this.GoodOrderInfoModel.PaymentList.FirstOrDefault(p => p.PaymentMethodCode == PaymentWayCode.UmsOnlinePos.ToString() || p.PaymentMethodCode == PaymentWayCode.UmsOnlinePosUnion.ToString());
                            if (umsPayment != null)
                            {
                                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                                    {
                                        // UmsOnlinePos maps to 0 and UmsOnlinePosUnion to 1.
                                        Int32 wxorZfb = umsPayment.PaymentMethodCode == PaymentWayCode.UmsOnlinePos.ToString() ? 0 : 1;
                                        Global.Container.GetExportedValue<IPayModule>().ShowUmsPosRefundView(wxorZfb, umsPayment.PayCode, umsPayment.PayAmount);
                                    }));
                            }
                        }
                        if (this.IsRefundByOriginal)
                        {
                            // Same step for Lakala online POS, again for the first matching
                            // payment only.
                            PaymentWayModel lakalaPayment = this.GoodOrderInfoModel.PaymentList.FirstOrDefault(p => p.PaymentMethodCode == PaymentWayCode.LakalaOnlinePos.ToString() || p.PaymentMethodCode == PaymentWayCode.LakalaOnlinePosUnion.ToString());
                            if (lakalaPayment != null)
                            {
                                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                                    {
                                        // Here LakalaOnlinePosUnion maps to 0 and LakalaOnlinePos
                                        // to 1.
                                        Int32 wxorZfb = lakalaPayment.PaymentMethodCode == PaymentWayCode.LakalaOnlinePosUnion.ToString() ? 0 : 1;
                                        String orderNo = lakalaPayment.PayCode.Split('-')[1];
                                        Global.Container.GetExportedValue<IPayModule>().ShowLakalaPosRefundView(wxorZfb, lakalaPayment.PayCode, lakalaPayment.PayAmount);
                                    }));
                            }
                        }

                        if (isExistsUms)
                        {
                            LantatoDialog.ShowMutiMessage(ResourceHelper.ToResourceString("退货成功"), tips, "", "", MessageBoxButton.OK);
                        }
                        else
                        {
                            LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("退货成功"), LantatoDialogIcon.Success);
                        }
                       
                        //避免打开的售卖界面清空购物车信息
                        this.IsClosedByRefund = true;
                        // Reached only when no step above threw; an exception, including one
                        // passed back through Invoke, leaves the window open with IsClosedByRefund
                        // false.
                        this.CloseWindow();
                    }
                    catch (ApiException ex)
                    {
                        LantatoDialog.ShowApiMessage(ex);
                    }
                    catch (Exception ex)
                    {
                        LantatoDialog.ShowExceptionMessage(ex);

                        Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    }
                    finally
                    {
                        this.IsBusy = false;
                    }
                });

        }

        /// <summary>
        /// Set only on the successful refund path; the opener reads it after the window closes.
        /// </summary>
        public Boolean IsClosedByRefund
        {
            get;
            private set;
        }

        public Boolean IsShowRefundView
        {
            get
            {
                return _isShowRefundView;
            }
            private set
            {
                if (this._isShowRefundView != value)
                {
                    this._isShowRefundView = value;
                    base.RaisePropertyChanged<Boolean>(() => this.IsShowRefundView);

                    // Rebuilds RefundPaymentList on each change, as the mode setters and
                    // OrderStatus do.
                    this.CountMoney();
                }
            }
        }

        /// <summary>
        /// The two mode flags are independent; if both are true, CountMoney uses the original
        /// route.
        /// </summary>
        public Boolean IsRefundByCash
        {
            get
            {
                return _isRefundByCash;
            }
            set
            {
                if (this._isRefundByCash != value)
                {
                    this._isRefundByCash = value;
                    base.RaisePropertyChanged<Boolean>(() => this.IsRefundByCash);

                    this.CountMoney();
                }
            }
        }

        public Boolean IsRefundByOriginal
        {
            get
            {
                return _isRefundByOriginal;
            }
            set
            {
                if (this._isRefundByOriginal != value)
                {
                    this._isRefundByOriginal = value;
                    base.RaisePropertyChanged<Boolean>(() => this.IsRefundByOriginal);

                    this.CountMoney();
                }
            }
        }

        /// <summary>
        /// Falls back to "--" when there is no order or its workstation name is empty.
        /// </summary>
        public String WorkstationName
        {
            get
            {
                if (this._goodOrderInfoModel == null || String.IsNullOrEmpty(this._goodOrderInfoModel.WorkstationName))
                {
                    return "--";
                }
                return this._goodOrderInfoModel.WorkstationName;
            }
        }

        public String OrderStatus
        {
            get
            {
                return this._orderStatus;
            }
            set
            {
                if (this._orderStatus != value)
                {
                    this._orderStatus = value;
                    base.RaisePropertyChanged<String>(() => this.OrderStatus);
                    this.CountMoney();
                }
            }
        }

        public Boolean ShowOrderStatusIcon
        {
            get
            {
                return this._showOrderStatusIcon;
            }
            set
            {
                if (this._showOrderStatusIcon != value)
                {
                    this._showOrderStatusIcon = value;
                    base.RaisePropertyChanged<Boolean>(() => this.ShowOrderStatusIcon);
                }
            }
        }

        /// <summary>
        /// Replacing the order does not rebuild RefundPaymentList; only the setters that call
        /// CountMoney do.
        /// </summary>
        public GoodOrderInfoModel GoodOrderInfoModel
        {
            get
            {
                return this._goodOrderInfoModel;
            }
            set
            {
                if (this._goodOrderInfoModel != value)
                {
                    this._goodOrderInfoModel = value;
                    base.RaisePropertyChanged<GoodOrderInfoModel>(() => this.GoodOrderInfoModel);
                }
            }
        }

        public List<PaymentWayModel> RefundPaymentList
        {
            get
            {
                return this._refundPaymentList;
            }
            set
            {
                if (this._refundPaymentList != value)
                {
                    this._refundPaymentList = value;
                    base.RaisePropertyChanged<List<PaymentWayModel>>(() => this.RefundPaymentList);
                }
            }
        }


        /// <summary>
        /// Only reports whether cash refund may be chosen; turning it off does not clear
        /// IsRefundByCash.
        /// </summary>
        public Boolean IsEnabledRefundByCash
        {
            get
            {
                return this._isEnabledRefundByCash;
            }
            set
            {
                if (this._isEnabledRefundByCash != value)
                {
                    this._isEnabledRefundByCash = value;
                    base.RaisePropertyChanged<Boolean>(() => this.IsEnabledRefundByCash);
                }
            }
        }

        /// <summary>
        /// Rebuilds the refund list from the order's payments for the chosen mode; with no order,
        /// the list is left as it was. For payments of 30 and 20, original mode gives copies of 30
        /// and 20, cash mode gives one cash entry of 50, and no mode gives an empty list.
        /// </summary>
        private void CountMoney()
        {
            if (this.GoodOrderInfoModel != null)
            {
                List<PaymentWayModel> payments = new List<PaymentWayModel>();

                if (this.IsRefundByOriginal)
                {
                    this.GoodOrderInfoModel.PaymentList.ForEach(x =>
                        {
                            // Copies carry method code, name, amount and the pay code the member
                            // card check compares, so the order's own entries are never changed
                            // here.
                            payments.Add(new PaymentWayModel
                            {
                                PaymentMethodCode = x.PaymentMethodCode,
                                PayCode = x.PayCode,
                                PaymentMethodName = x.PaymentMethodName,
                                PayAmount = x.PayAmount
                            });
                        });
                }
                else if (this.IsRefundByCash)
                {
                    // Decimal addition is exact, so 30.50 and 19.50 give 50.00.
                    Decimal totalMoney = this.GoodOrderInfoModel.PaymentList.Sum(x => x.PayAmount);
                    payments.Add(new PaymentWayModel
                    {
                        PayAmount = totalMoney,
                        PaymentMethodCode=PaymentWayCode.Cash.ToString(),
                        PaymentMethodName=ResourceHelper.ToResourceString("现金")
                    });
                }

                // A new list is assigned each time, so the reference always differs and the change
                // is always raised.
                this.RefundPaymentList = payments;
            }
        }

    }
}
