/*
 * Runs a two-step coupon reissue dialog. In the first step the user enters coupon codes, and each
 * code is looked up on a background task and added to CouponInfoList when its state is 1 or 6. The
 * second step shows RefundList. NextCommand fills it from the collected coupons plus every payment
 * that is neither COUPON nor MEMBER_COUPON. SkipCommand, offered only while no coupon is
 * collected, fills it from those payments alone. PaymentWays must be set from outside; it feeds
 * both refund lists and builds the CouponPayWay and OtherPayWay summary strings, and
 * ConfirmCommand sets Result to 1 and closes the window.
 */
using SolnoVo.Contract;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;
using PromoCouponInfo = SolnoVo.Contract.Models.Pay.PromoCalculateModel.PromoCouponInfo;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    internal class CouponReissueViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Coupons found by OnQueryCommand. As an ObservableCollection it raises change
        /// notifications when rows are added or removed.
        /// </summary>
        private ObservableCollection<PromoCouponInfo> _couponInfoList = new ObservableCollection<PromoCouponInfo>();
        /// <summary>
        /// The order's payments, replaced through the PaymentWays setter. It starts empty, so Next
        /// and Skip have a list to walk before that setter runs.
        /// </summary>
        private List<PaymentWayModel> _paymentWays = new List<PaymentWayModel>();
        /// <summary>
        /// 退款详情
        /// </summary>
        private List<KeyValueModel<string, decimal>> _refundList = new List<KeyValueModel<string, decimal>>();
        private string _title = ResourceHelper.ToResourceString("券补发");

        public ICommand QueryCommand
        {
            // Each read of a command property builds a new RelayCommand. Query is enabled only
            // while CouponCode holds non-blank text.
            get { return new RelayCommand(OnQueryCommand, OnCanQueryCommand); }
        }

        public ICommand DeletePaymentWayCommand
        {
            get { return new RelayCommand<PromoCouponInfo>(OnDeletePaymentWayCommand); }
        }

        public ICommand SkipCommand
        {
            get { return new RelayCommand(OnSkipCommand, OnCanSkipCommand); }
        }

        public ICommand PreviousCommand
        {
            get { return new RelayCommand(OnPreviousCommand); }
        }

        public ICommand ConfirmCommand
        {
            get { return new RelayCommand(OnConfirmCommand); }
        }

        private void OnConfirmCommand()
        {
            // Result keeps its default of 0 unless confirmation runs, so the opener can tell a
            // confirmed close from any other.
            Result = 1;
            CloseWindow();
        }
        public int Result { get; set; }

        private void OnPreviousCommand()
        {
            // Going back keeps CouponInfoList and RefundList as they are. RefundList is rebuilt on
            // the next Next or Skip.
            IsNext = false;
            Title = ResourceHelper.ToResourceString("券补发");
        }
        private bool OnCanSkipCommand()
        {
            // Skip is offered only with no coupons collected. Once any coupon is in the list, the
            // user has to go through Next so the coupons show in the refund list.
            return CouponInfoList.Count == 0;
        }
        public ICommand NextCommand
        {
            get { return new RelayCommand(OnNextCommand, OnCanNextCommand); }
        }

        private bool OnCanNextCommand()
        {
            // Next needs at least one collected coupon.
            return CouponInfoList.Count > 0;
        }

        private void OnNextCommand()
        {
            // Example: coupons A 10 and B 5, with payments of COUPON 10 and CASH 30, give
            // RefundList A 10, B 5, CASH 30. Coupon rows come first, then the non-coupon payments
            // in their list order.
            var refundList = new List<KeyValueModel<string, decimal>>();
            // ToList gives a List so that List.ForEach can be used on the collection's current
            // items.
            CouponInfoList.ToList().ForEach(x =>
            {
                refundList.Add(new KeyValueModel<string, decimal>()
                {
                    Key = x.CouponName,
                    Value = x.Value
                });
            });
            PaymentWays.ForEach(x =>
            {
                // Payments whose code is COUPON or MEMBER_COUPON are left out. Every other payment
                // is listed by name and pay amount.
                if (x.PaymentMethodCode != PaymentWayCode.COUPON.ToString() 
                    && x.PaymentMethodCode != PaymentWayCode.MEMBER_COUPON.ToString())
                {
                    refundList.Add(new KeyValueModel<string, decimal>()
                    {
                        Key = x.PaymentMethodName,
                        Value = x.PayAmount
                    });
                }
            });
            // A new list is assigned so the setter's reference check sees a change and raises
            // PropertyChanged. Adding to the old list would not notify the view.
            RefundList = refundList;
            Title = ResourceHelper.ToResourceString("退款详情");
            IsNext = true;
        }
        private void OnSkipCommand()
        {
            // Same payment filter as OnNextCommand, but with no coupon rows.
            var refundList = new List<KeyValueModel<string, decimal>>();
            PaymentWays.ForEach(x =>
            {
                if (x.PaymentMethodCode != PaymentWayCode.COUPON.ToString() 
                    && x.PaymentMethodCode != PaymentWayCode.MEMBER_COUPON.ToString())
                {
                    refundList.Add(new KeyValueModel<string, decimal>()
                    {
                        Key = x.PaymentMethodName,
                        Value = x.PayAmount
                    });
                }
            });
            Title = ResourceHelper.ToResourceString("退款详情");
            RefundList = refundList;
            IsNext = true;
        }

        private void OnDeletePaymentWayCommand(PromoCouponInfo couponInfo)
        {
            // Removes the row passed as the command parameter. When the list becomes empty, Next
            // turns off and Skip turns on once WPF queries CanExecute again.
            CouponInfoList.Remove(couponInfo);
        }

        private bool OnCanQueryCommand()
        {
            return !string.IsNullOrWhiteSpace(CouponCode);
        }

        private void OnQueryCommand()
        {
            // IsBusy is set before the task starts, and the finally block clears it whatever the
            // lookup's outcome.
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Only the current CouponCode is sent, as a one-element list, and it is read
                    // on the worker thread. Only the first returned entry is used.
                    var couponInfos =
                        Container.GetExportedValue<IDataService>().QueryCouponInfoList(new List<string>() { CouponCode });
                    if (couponInfos != null && couponInfos.Count > 0)
                    {
                        var couponInfo = couponInfos.First();
                        // States 1 and 6 are the only states accepted. Any other state shows a
                        // message that includes the coupon's StateName, and CouponCode is left as
                        // typed.
                        if (couponInfo.State != 1 && 
                            couponInfo.State != 6)
                        {
                            LantatoDialog.ShowMessage("该券" + couponInfo.StateName + ",不可发放给顾客", "", System.Windows.MessageBoxButton.OK);
                        }
                        else
                        {
                            // The collection and CouponCode are changed on the UI dispatcher
                            // because WPF-bound collections must change on the thread that owns
                            // them. Invoke blocks the worker until that is done.
                            DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                            {
                                // A coupon already in CouponInfoList is not added again.
                                if (!CouponInfoList.Any(x => x.CouponCode == couponInfo.CouponCode))
                                {
                                    CouponInfoList.Add(couponInfo);
                                }
                                // Clearing the input disables QueryCommand until a new code is
                                // typed.
                                CouponCode = "";
                                // Forces WPF to query CanExecute again at once, so Next and Skip
                                // reflect the new coupon count without waiting for the next input
                                // event.
                                CommandManager.InvalidateRequerySuggested();
                            }));
                        }
                    }
                    else
                    {
                        // Shown when the service returns null or an empty list.
                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("此券不存在"), "", System.Windows.MessageBoxButton.OK);
                    }
                }
                catch (ApiException ex)
                {
                    // API errors are shown through ShowApiMessage and are not logged. Any other
                    // exception is shown and also written to the system error log.
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        public ObservableCollection<PromoCouponInfo> CouponInfoList
        {
            get { return _couponInfoList; }
            set
            {
                // Raises only when a different collection is assigned. Adding or removing items
                // notifies through the collection itself.
                if (_couponInfoList != value)
                {
                    _couponInfoList = value;
                    RaisePropertyChanged(() => CouponInfoList);
                }
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    RaisePropertyChanged(() => Title);
                }
            }
        }

        public List<KeyValueModel<string, decimal>> RefundList
        {
            get { return _refundList; }
            set
            {
                if (_refundList != value)
                {
                    _refundList = value;
                    RaisePropertyChanged(() => RefundList);
                }
            }
        }

        /// <summary>
        /// 支付列表
        /// </summary>
        public List<PaymentWayModel> PaymentWays
        {
            get { return _paymentWays; }
            set
            {
                // No equality check, and no notification for PaymentWays itself. Assigning null
                // leaves CouponPayWay and OtherPayWay at their previous values.
                _paymentWays = value;
                if (_paymentWays != null)
                {
                    // Joins only COUPON payments, each as its name followed by its amount in the
                    // current culture's currency format with two decimals. Example: coupons X 10
                    // and Y 5 give "X" plus the formatted 10, then "+", then "Y" plus the
                    // formatted 5. MEMBER_COUPON payments appear in neither summary string.
                    var wayModels =
                        _paymentWays.Where(
                            x =>
                                x.PaymentMethodCode == PaymentWayCode.COUPON.ToString())
                            .Select(x => x.PaymentMethodName + x.PayAmount.ToString("C2"))
                            .ToList();
                    CouponPayWay = string.Join("+", wayModels).TrimEnd('+');

                    var payWayList =
                        _paymentWays.Where(
                            x =>
                                x.PaymentMethodCode != PaymentWayCode.COUPON.ToString()
                                && x.PaymentMethodCode != PaymentWayCode.MEMBER_COUPON.ToString())
                            .Select(x => x.PaymentMethodName + x.PayAmount.ToString("C2"))
                            .ToList();
                    OtherPayWay = string.Join("+", payWayList).TrimEnd('+');
                    // The leading "+" is added only when non-coupon payments exist. With only
                    // coupon payments, OtherPayWay stays empty.
                    if (!string.IsNullOrWhiteSpace(OtherPayWay))
                    {
                        OtherPayWay = "+" + OtherPayWay;
                    }
                }
            }
        }

        private string _couponPayWay;
        public string CouponPayWay
        {
            get { return _couponPayWay; }
            set
            {
                if (_couponPayWay != value)
                {
                    _couponPayWay = value; 
                    RaisePropertyChanged(()=>CouponPayWay);
                }
            }
        }

        private string _otherPayWay;
        public string OtherPayWay
        {
            get { return _otherPayWay; }
            set
            {
                if (_otherPayWay != value)
                {
                    _otherPayWay = value;
                    RaisePropertyChanged(()=> OtherPayWay);
                }
            }
        }

        private bool _isNext;
        /// <summary>
        /// False while coupons are being entered, true while the refund details are shown. Next and
        /// Skip set it; Previous clears it.
        /// </summary>
        public bool IsNext
        {
            get { return _isNext; }
            set
            {
                if (_isNext != value)
                {
                    _isNext = value; 
                    RaisePropertyChanged(()=> IsNext);
                }
            }
        }

        private string _couponCode;
        /// <summary>
        /// Text typed by the user. Non-blank text enables QueryCommand, and a successful lookup
        /// clears it.
        /// </summary>
        public string CouponCode
        {
            get { return _couponCode; }
            set
            {
                if (_couponCode != value)
                {
                    _couponCode = value; 
                    RaisePropertyChanged(()=> CouponCode);
                }
            }
        }
    }
}
