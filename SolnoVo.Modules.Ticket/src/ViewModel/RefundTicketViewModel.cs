/*
 * Drives the ticket refund screen. The operator looks up an order by order number or ticket
 * number, ticks tickets, picks a refund reason and a refund route, then submits. A query copies
 * the order's tickets into RefundTicketInfoModel rows. Every tick, select-all change or
 * cash/original route change goes through CountMoney, which recomputes the amount, the ticket
 * count, whether cash is allowed, and the RefundPaymentList that submission sends. Confirmation
 * shows its dialogs on the calling thread. The service calls, optional ticket pick-up,
 * payment-terminal refund views, cash drawer and voucher printing then run on a worker task
 * guarded by IsBusy.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Contract.CustomException;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Modules.Ticket.Model;
using SolnoVo.Modules.Ticket.View;
using SolnoVo.Contract.Models.Member;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    /// <summary>
    /// 退票view的viewModel
    /// </summary>
    public class RefundTicketViewModel : LantatoViewModelBase
    {
        #region 字段

        #region 私有字段

        /// <summary>订单信息</summary>
        private TicketOrderInfo _ticketOrderInfo;

        /// <summary>选订单票信息集合</summary>
        private List<RefundTicketInfoModel> _refundTicketInfoModels;

        /// <summary>全选</summary>
        private bool _isAllChecked;

        /// <summary>退款原因集合</summary>
        private List<KeyValueModel> _refundReasonList;

        /// <summary>选中退款原因</summary>
        private KeyValueModel _selectedRefundReason;

        /// <summary>选择现金退款</summary>
        private bool _isRefundByCash;

        /// <summary>选择信用退款</summary>
        private bool _isRefundByCredit;

        /// <summary>选择原路退款</summary>
        private bool _isRefundByOriginal;

        /// <summary>是否来自选票界面</summary>
        private bool _isFromTicketView = false;

        /// <summary>总金额</summary>
        private decimal _refundAmount = 0;

        /// <summary>订单号</summary>
        private string _orderId;

        /// <summary>票号</summary>
        private string _ticketNo;

        /// <summary>选择票数</summary>
        private int _refundNum = 0;

        /// <summary>退票是否过期</summary>
        private bool _isOverdue;

        /// <summary>支付方式</summary>
        private List<PaymentWayModel> _refundPaymentList;

        /// <summary>是否可选原路退款</summary>
        private bool _isEnabledRefundByOriginal;
        /// <summary>是否可选现金退款</summary>
        private bool _isEnabledRefundByCash = true;

        /// <summary>
        /// Set once in InitData from a user-rights check. When true, CountMoney keeps cash refund
        /// disabled even when no coupon or WeChat payment forces it off.
        /// </summary>
        private bool _onlyRefundByOriginal;

        #endregion 私有字段

        #endregion 字段

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public RefundTicketViewModel()
        {
            // Only starts the background load of refund reasons and reads the rights flag; rows
            // and order stay null until a query runs.
            InitData();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            // IsBusy is raised before the task starts so the view shows busy at once; the task's
            // finally clears it on success and on failure alike.
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Runs on a worker thread. If the call throws, RefundReasonList stays null,
                    // and OnCanConfirmRefundCommand needs a non-null SelectedRefundReason, so
                    // confirm cannot proceed without a reason.
                    RefundReasonList = Container.GetExportedValue<IDataService>().GetTicketRefundReasonList();
                }
                catch (ApiException apiEx)
                {
                    LantatoDialog.ShowApiMessage(apiEx);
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

            // Runs synchronously on the constructing thread, possibly while the reason load is
            // still running; the flag is read only by CountMoney.
            _onlyRefundByOriginal = Container.GetExportedValue<IDataService>().CheckUserRights("POS_OTHERS_TICKET_ONLY_REFUNDBYORIGINAL");
        }

        #endregion

        #region 属性

        #region 命令

        /// <summary>
        /// 返回按钮命令
        /// </summary>
        public ICommand BackCommand
        {
            get
            {
                // Each read of a command property builds a new RelayCommand, so every binding that
                // reads it gets its own instance with the same handlers.
                return new RelayCommand(OnBackCommand);
            }
        }

        /// <summary>
        /// 查询按钮命令
        /// </summary>
        public ICommand QueryCommand
        {
            get
            {
                // The bound string parameter reaches OnQueryCommand as ticketNo; the can-execute
                // predicate ignores it and checks only the OrderId and TicketNo properties.
                return new RelayCommand<string>(OnQueryCommand, OnCanQueryCommand);
            }
        }

        /// <summary>
        /// 清空按钮命令
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                // Clear is enabled while rows are loaded or either search box has text.
                return new RelayCommand(OnClearCommand, OnCanClearCommand);
            }
        }

        /// <summary>
        /// 票前checkbox命令
        /// </summary>
        public ICommand TicketCheckCommand
        {
            get
            {
                // The command parameter is the row whose checkbox was clicked. The row's IsChecked
                // has already been toggled by the binding when OnTicketCheckCommand runs, and that
                // method reads it as the new state.
                return new RelayCommand<RefundTicketInfoModel>(OnTicketCheckCommand, OnCanTicketCheckCommand);
            }
        }

        /// <summary>
        /// 确定退款按钮命令
        /// </summary>
        public ICommand ConfirmRefundCommand
        {
            get
            {
                // Can-execute is re-evaluated by the command itself; RefundNum, the route flags
                // and SelectedRefundReason are the inputs.
                return new RelayCommand(OnConfirmRefundCommand, OnCanConfirmRefundCommand);
            }
        }

        #endregion

        #region 票前checkBox命令

        /// <summary>
        /// 判断票前checkbox命令是否可执行
        /// </summary>
        /// <returns>执行结果</returns>
        private bool OnCanTicketCheckCommand(RefundTicketInfoModel refundTicketInfoModel)
        {
            // Rows already refunded or waiting for refund approval cannot be toggled. Select-all,
            // the select-all status check and the auto-tick after a query exclude the same two
            // statuses.
            if (refundTicketInfoModel.Status == TicketStatus.REFUNDED || refundTicketInfoModel.Status == TicketStatus.REFUNDING_PROCESSING) return false;
            return true;
        }

        #endregion

        #region 确定退款按钮命令

        /// <summary>
        /// 判断确定退款按钮命令是否可执行
        /// </summary>
        /// <returns>执行结果</returns>
        private bool OnCanConfirmRefundCommand()
        {
            // Needs at least one ticked ticket, one of the three route flags and a chosen reason.
            // The credit route only counts here: CountMoney builds no payment line for it, so
            // RefundPaymentList is an empty list when only credit is chosen.
            if (RefundNum > 0 && (IsRefundByCash || IsRefundByCredit || IsRefundByOriginal) && SelectedRefundReason != null)
                return true;
            return false;
        }

        #endregion

        #region 查询按钮命令

        /// <summary>
        /// 判断查询按钮命令是否可执行
        /// </summary>
        /// <returns>执行结果</returns>
        private bool OnCanQueryCommand(string arg)
        {
            // Enabled when either box holds non-whitespace text; OnQueryCommand repeats the same
            // test in case it is invoked directly.
            if (string.IsNullOrWhiteSpace(OrderId) && string.IsNullOrWhiteSpace(TicketNo))
                return false;
            return true;
        }

        #endregion

        #region 确定退款按钮命令

        /// <summary>
        /// 确认退票业务
        /// </summary>
        private void OnConfirmRefundCommand()
        {
            // 购票时是否为优惠券购买
            var couponPayment = RefundPaymentList == null ? null : RefundPaymentList.FirstOrDefault(x => x.PaymentMethodCode == PaymentWayCode.POS_MEMBERCOUPON.ToString());

            //若为会员优惠券，需检查卡是否在场
            if (RefundPaymentList != null && couponPayment != null && !Container.GetExportedValue<IDataService>().CheckNoCardConfig(NoCardConfigEnum.ReturnMoney))
            {
                // When the purchase used a member coupon and the no-card setting does not allow
                // money returns, the member card must be read and its CardNo must equal the coupon
                // payment's PayCode. On a missing or different card, confirm returns without any
                // message.
                var cardInfo = Container.GetExportedValue<IMemberModule>().GetCardInfo(false);
                if (cardInfo == null || cardInfo.CardNo != couponPayment.PayCode)
                    return;
            }

            // Captures the current list reference. CountMoney later in the worker task assigns a
            // new RefundPaymentList, but RefundOrder and the terminal refunds keep using this
            // snapshot of what the operator saw.
            var payments = this.RefundPaymentList;
            // Snapshot of the ticked rows taken before any dialog. The same rows are submitted,
            // get their status changed and select the tickets printed on the voucher.
            var selectRefundTicketInfo = RefundTicketInfoModels.Where(x => x.IsChecked).ToList();
            // 退款是否涉及原路退款
            var isRefundConfirmed = false;
            // 优惠券列表
            ObservableCollection<PromoCalculateModel.PromoCouponInfo> promoCouponInfos = null;

            // True when the order is not a POS-channel order and some ticked ticket has never been
            // printed. For example, in a web order with ticket A printed and ticket B not, ticking
            // both makes this true; ticking only A makes it false.
            var needPickTicket = !CheckTicketsPrinted();
            // Once the session's end time has passed, the operator only confirms submission (with
            // pick-up if needed). The coupon reissue and refund-confirm dialogs are skipped, and
            // isRefundConfirmed is set directly. RefundOrder's return value then decides whether
            // the refund awaits approval.
            if (TicketOrderInfo.EndDateTime < DateTime.Now)
            {
                if (needPickTicket)
                {
                    if (MessageBoxResult.Yes != LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("网售超时影票未取票不能提交提示"), "",
                                                                        MessageBoxButton.YesNo, new[] { ResourceHelper.ToResourceString("取票并提交"), ResourceHelper.ToResourceString("取消") }))
                        return;
                }
                else if (LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("场次已过期需要提交电影局审批通过后才能退票确定提交"), "",
                                                                    MessageBoxButton.YesNo, new[] { ResourceHelper.ToResourceString("提交"), ResourceHelper.ToResourceString("取消") }) != MessageBoxResult.Yes)
                    return;
                // Reached only when the operator chose the Yes button in whichever dialog applied
                // above.
                isRefundConfirmed = true;
            }
            else
            {
                // For a session still running, unprinted tickets first need consent to be picked
                // up. After that, exactly one of the coupon reissue dialog or the refund-confirm
                // dialog runs.
                if (needPickTicket)
                {
                    if (MessageBoxResult.Yes != LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("网售影票未取票不能退票提示"), "",
                                                                        MessageBoxButton.YesNo, new[] { ResourceHelper.ToResourceString("取票并退票"), ResourceHelper.ToResourceString("取消") }))
                        return;
                }
                // A POS_COUPON line can only be present on the original route, because the cash
                // route builds a single POS_CASH line, and CountMoney already disables cash when a
                // ticked ticket was paid by POS coupon.
                if (RefundPaymentList.Exists(x => x.PaymentMethodCode == PaymentWayCode.POS_COUPON.ToString()))
                {
                    // The reissue dialog takes the place of the normal confirm. It gets the live
                    // RefundPaymentList, while the submission uses the earlier payments snapshot,
                    // which is the same reference unless something changed it in between.
                    var couponView = new CouponReissueView();
                    var couponViewModel = new CouponReissueViewModel();
                    couponViewModel.PaymentWays = RefundPaymentList;
                    couponView.DataContext = couponViewModel;
                    couponView.ShowStandardDialog();
                    // A Result of 0 aborts the whole refund. Otherwise its CouponInfoList is kept
                    // and reissued only after RefundOrder succeeds.
                    if (couponViewModel.Result == 0)
                        return;
                    else promoCouponInfos = couponViewModel.CouponInfoList;
                    isRefundConfirmed = true;
                }
                else
                {
                    // Standard confirmation; its boolean Result alone decides whether the worker
                    // task starts.
                    var viewModel = new RefundTicketConfirmViewModel();
                    var view = new RefundTicketConfirmView();
                    viewModel.PaymentWays = payments;
                    view.DataContext = viewModel;
                    view.ShowStandardDialog();
                    isRefundConfirmed = viewModel.Result;
                }
            }

            // Everything below runs on a worker thread. Dialogs and property setters are called
            // from that thread, and the terminal refund views are marshalled to the UI dispatcher
            // explicitly.
            if (isRefundConfirmed)
            {
                IsBusy = true;
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // 如果需要取票则执行取票业务
                        if (needPickTicket)
                        {
                            // Pick-up happens before RefundOrder. PickTicket throws when printing
                            // fails, so a failed print stops the refund in the generic exception
                            // handler.
                            PickTicket();
                        }
                        // A new identifier is generated for every submission.
                        var salesId = Guid.NewGuid().ToString("N");
                        // The boolean result says whether the refund was only submitted for
                        // approval. It selects between REFUNDING_PROCESSING with no drawer or
                        // voucher, and REFUNDED with drawer and voucher. Tickets are sent by
                        // number from the snapshot, and the reason by its Value.
                        var isNeedApply = Container.GetExportedValue<IDataService>().RefundOrder(
                            TicketOrderInfo.StartDateTime,
                            TicketOrderInfo.ScheduleId,
                            TicketOrderInfo.IsPlayThrough,
                            salesId,
                            TicketOrderInfo.OrderId, RefundAmount,
                            IsRefundByOriginal,
                            payments,
                            SelectedRefundReason.Value,
                            selectRefundTicketInfo.Select(x => x.TicketNo).ToList());

                        // Original-route refunds that include any of the four listed card or scan
                        // payment codes show an extra arrival-time note next to the success text,
                        // instead of a toast.
                        var isSencdMessage = IsRefundByOriginal && payments.Exists(x => x.PaymentMethodCode == PaymentWayCode.UMSCARD.ToString() || x.PaymentMethodCode == PaymentWayCode.UMSALIPAY.ToString() ||
                        x.PaymentMethodCode == PaymentWayCode.LAKALACARD.ToString() || x.PaymentMethodCode == PaymentWayCode.LAKALAALIPAYANDWECHAT.ToString());
                        var message = "";
                        if (isSencdMessage)
                        {
                            message = ResourceHelper.ToResourceString("资金将在2个工作日内到账");
                        }

                        if (IsRefundByOriginal)
                        {
                            // Only the first UMS POS line is used, with that line's own PayAmount.
                            // Dispatcher.Invoke is synchronous, so the worker waits until the
                            // refund view returns before continuing.
                            var umsPayment = payments.FirstOrDefault(p => p.PaymentMethodCode == PaymentWayCode.UMSPOSCARD.ToString() || p.PaymentMethodCode == PaymentWayCode.UMSPOSALIPAY.ToString());

                            if (umsPayment != null && umsPayment.PayAmount > 0)
                            {
                                // The refund view reads 0 as a QR payment and 1 as a card payment.
                                var type = umsPayment.PaymentMethodCode == PaymentWayCode.UMSPOSCARD.ToString() ? 1 : 0;

                                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                                {
                                    Container.GetExportedValue<IPayModule>().ShowUmsPosRefundView(type, umsPayment.PayCode, umsPayment.PayAmount);
                                }));
                            }
                        }

                        //拉卡拉
                        if (IsRefundByOriginal)
                        {
                            // Unlike the UMS case, the amount adds up every Lakala POS line, while
                            // the type and PayCode come from the first line. For example, a card
                            // line of 30 followed by a scan line of 20 gives card type, the card's
                            // PayCode and 50.
                            var lakalaPayment = payments.FirstOrDefault(p => p.PaymentMethodCode == PaymentWayCode.LAKALAPOSCARD.ToString() || p.PaymentMethodCode == PaymentWayCode.LAKALAPOSALIPAYANDWECHAT.ToString());
                            var lakalaMoney = payments.Sum(x => x.PaymentMethodCode == PaymentWayCode.LAKALAPOSCARD.ToString()
                                                                || x.PaymentMethodCode == PaymentWayCode.LAKALAPOSALIPAYANDWECHAT.ToString() ? x.PayAmount : 0);

                            // Skipped when there is no Lakala line, or when the Lakala lines add
                            // up to zero or less.
                            if (lakalaPayment != null && lakalaMoney > 0)
                            {
                                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                                {
                                    //退款业务类型，0：扫码退货，1：刷卡退货
                                    var type = lakalaPayment.PaymentMethodCode == PaymentWayCode.LAKALAPOSALIPAYANDWECHAT.ToString() ? 0 : 1;

                                    Container.GetExportedValue<IPayModule>().ShowLakalaPosRefundView(type, lakalaPayment.PayCode, lakalaMoney);
                                }));
                            }
                        }

                        // Approval path: the submitted rows become REFUNDING_PROCESSING, which
                        // OnCanTicketCheckCommand then refuses to toggle. The cash drawer and
                        // voucher are not used.
                        if (isNeedApply)
                        {
                            if (isSencdMessage)
                            {
                                LantatoDialog.ShowMutiMessage(ResourceHelper.ToResourceString("提交审批成功"), message);
                            }
                            else
                            {
                                LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("提交审批成功"), LantatoDialogIcon.Success);
                            }

                            // Rows are also unticked, so the CountMoney call further down drops
                            // them from the amount and the payment list.
                            selectRefundTicketInfo.ForEach(x => { x.Status = TicketStatus.REFUNDING_PROCESSING; x.IsChecked = false; });
                        }
                        else
                        {
                            if (isSencdMessage)
                            {
                                LantatoDialog.ShowMutiMessage(ResourceHelper.ToResourceString("退票成功"), message);
                            }
                            else
                            {
                                LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("退票成功"), LantatoDialogIcon.Success);
                            }

                            // Direct refund path: rows become REFUNDED and are unticked, the cash
                            // drawer opens whatever the route, and the refund voucher prints if
                            // the print settings ask for it.
                            selectRefundTicketInfo.ForEach(x => { x.Status = TicketStatus.REFUNDED; x.IsChecked = false; });

                            Container.GetExportedValue<IPrinterService>().OpenCashBox();

                            var printModel = Container.GetExportedValue<IDataService>().GetPrintSetModel(PrintBillType.RefundTicket);
                            // Printing needs a settings model with IsPrintFlag set and a positive
                            // PrintCount. Each copy uses a newly created printer, and each voucher
                            // lists only the order's tickets whose numbers are in the snapshot.
                            if (printModel != null && printModel.IsPrintFlag && printModel.PrintCount > 0)
                            {
                                var printResult = false;
                                try
                                {
                                    for (int i = 0; i < printModel.PrintCount; i++)
                                    {
                                        // printResult holds the outcome of the last copy that
                                        // returned. An exception on the first copy leaves it
                                        // false, so the operator sees both the exception dialog
                                        // and the print-failure message.
                                        var ticketPrinter = Container.GetExportedValue<IPrinterService>().CreateTicketPrinter();
                                        //打印退票凭据
                                        printResult = ticketPrinter.PrintRefundVoucher(TicketOrderInfo, TicketOrderInfo.TicketBaseInfoList.Where(x => selectRefundTicketInfo.Exists(y => y.TicketNo == x.TicketNo)).ToList());
                                    }
                                }
                                catch (Exception ex)
                                {
                                    LantatoDialog.ShowExceptionMessage(ex);
                                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                                }
                                finally
                                {
                                    if (!printResult)
                                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("打印退票凭证失败"), "",
                                                                        MessageBoxButton.OK);
                                }
                            }
                        }

                        // 全选判断
                        if (RefundTicketInfoModels.All(x => x.IsChecked))
                        {
                            // This check covers all rows, including refunded ones. After the
                            // unticking above it normally does not match, and the next check sets
                            // IsAllChecked false.
                            IsAllChecked = true;
                        }
                        if (RefundTicketInfoModels.All(x => !x.IsChecked))
                        {
                            // Changing IsAllChecked from true to false runs AllCheckedChanged,
                            // which unticks every eligible row and calls CountMoney.
                            IsAllChecked = false;
                        }
                        // With the submitted rows unticked, the amount and count drop accordingly.
                        // With nothing ticked, RefundNum becomes 0 and confirm is disabled.
                        CountMoney();

                        if (promoCouponInfos != null && promoCouponInfos.Count > 0)
                        {
                            // Coupons from the reissue dialog are reissued only after RefundOrder
                            // returned, under their own new identifier and the order's id. If
                            // anything earlier in the task threw, this step is skipped.
                            Container.GetExportedValue<IDataService>().CouponReissue(promoCouponInfos.Select(x => x.CouponCode).ToList(), Guid.NewGuid().ToString("N"), TicketOrderInfo.OrderId);
                        }
                    }
                    catch (ApiException apiEx)
                    {
                        LantatoDialog.ShowApiMessage(apiEx);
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
        }

        #endregion

        #region 票前复选框命令

        /// <summary>
        /// 票前复选框命令
        /// </summary>
        private void OnTicketCheckCommand(RefundTicketInfoModel refundTicketInfoModel)
        {
            ///如果选中为情侣座，需相关情侣座一并选中
            if (refundTicketInfoModel.SeatTypeCode == SeatTypes.DL)
            {
                // Couple seat, left half: its partner is the DR seat one column to the right in
                // the same row, for example row 5 column 7 pairs with row 5 column 8. The
                // partner's IsChecked copies the clicked row, so ticking or unticking either half
                // moves both. The notice shows only when ticking.
                var partnerTickets = RefundTicketInfoModels.Where(x => x.SeatTypeCode == SeatTypes.DR && refundTicketInfoModel.ColNum == x.ColNum - 1
                                   && refundTicketInfoModel.RowNum == x.RowNum).ToList();
                if (partnerTickets.Count > 0)
                {
                    if (refundTicketInfoModel.IsChecked)
                    {
                        LantatoDialog.ShowMessage("该座位为情侣座,需一并退票");
                    }
                    partnerTickets.ForEach(x =>
                    {
                        x.IsChecked = refundTicketInfoModel.IsChecked;
                    });
                }
            }
            if (refundTicketInfoModel.SeatTypeCode == SeatTypes.DR)
            {
                // Couple seat, right half: mirror of the left case, matching the DL seat one
                // column to the left in the same row.
                var partnerTickets = RefundTicketInfoModels.Where(x => x.SeatTypeCode == SeatTypes.DL && refundTicketInfoModel.ColNum == x.ColNum + 1
                                   && refundTicketInfoModel.RowNum == x.RowNum).ToList();
                if (partnerTickets.Count > 0)
                {
                    if (refundTicketInfoModel.IsChecked)
                    {
                        LantatoDialog.ShowMessage("该座位为情侣座,需一并退票");
                    }
                    partnerTickets.ForEach(x =>
                    {
                        x.IsChecked = refundTicketInfoModel.IsChecked;
                    });
                }
            }

            /// 如果选中为三连座的左，需右两个座位一并选中
            if (refundTicketInfoModel.SeatTypeCode == SeatTypes.TL)
            {
                // Triple seat, left: matches TM at column +1 and TR at column +2 in the same row.
                // && binds tighter than ||, so each side of the || is a complete seat test.
                var partnerTickets = RefundTicketInfoModels.Where(x => x.SeatTypeCode == SeatTypes.TM && refundTicketInfoModel.ColNum == x.ColNum - 1
                                   && refundTicketInfoModel.RowNum == x.RowNum ||
                                   x.SeatTypeCode == SeatTypes.TR && refundTicketInfoModel.ColNum == x.ColNum - 2
                                   && refundTicketInfoModel.RowNum == x.RowNum).ToList();
                if (partnerTickets.Count > 0)
                {
                    if (refundTicketInfoModel.IsChecked)
                    {
                        LantatoDialog.ShowMessage("该座位为三连座,需一并退票");
                    }
                    partnerTickets.ForEach(x =>
                    {
                        x.IsChecked = refundTicketInfoModel.IsChecked;
                    });
                }
            }

            /// 如果选中为三连座的中，需左右两个座位一并选中
            if (refundTicketInfoModel.SeatTypeCode == SeatTypes.TM)
            {
                // Triple seat, middle: matches TL at column −1 and TR at column +1 in the same
                // row.
                var partnerTickets = RefundTicketInfoModels.Where(x => x.SeatTypeCode == SeatTypes.TL && refundTicketInfoModel.ColNum == x.ColNum + 1
                                   && refundTicketInfoModel.RowNum == x.RowNum ||
                                   x.SeatTypeCode == SeatTypes.TR && refundTicketInfoModel.ColNum == x.ColNum - 1
                                   && refundTicketInfoModel.RowNum == x.RowNum).ToList();
                if (partnerTickets.Count > 0)
                {
                    if (refundTicketInfoModel.IsChecked)
                    {
                        LantatoDialog.ShowMessage("该座位为三连座,需一并退票");
                    }
                    partnerTickets.ForEach(x =>
                    {
                        x.IsChecked = refundTicketInfoModel.IsChecked;
                    });
                }
            }
            /// 如果选中为三连座的右，需左两个座位一并选中
            if (refundTicketInfoModel.SeatTypeCode == SeatTypes.TR)
            {
                // Triple seat, right: matches TL at column −2 and TM at column −1 in the same row.
                var partnerTickets = RefundTicketInfoModels.Where(x => x.SeatTypeCode == SeatTypes.TL && refundTicketInfoModel.ColNum == x.ColNum + 2
                                   && refundTicketInfoModel.RowNum == x.RowNum ||
                                   x.SeatTypeCode == SeatTypes.TM && refundTicketInfoModel.ColNum == x.ColNum + 1
                                   && refundTicketInfoModel.RowNum == x.RowNum).ToList();
                if (partnerTickets.Count > 0)
                {
                    if (refundTicketInfoModel.IsChecked)
                    {
                        LantatoDialog.ShowMessage("该座位为三连座,需一并退票");
                    }
                    partnerTickets.ForEach(x =>
                    {
                        x.IsChecked = refundTicketInfoModel.IsChecked;
                    });
                }
            }

            // 如果每一个未出票订单都选择则为全选选择
            if (RefundTicketInfoModels.Where(x => x.Status != TicketStatus.REFUNDED && x.Status != TicketStatus.REFUNDING_PROCESSING).All(x => x.IsChecked))
            {
                // Select-all follows the eligible rows: true when all are ticked, false when none
                // are. With no eligible rows, All is true for both tests, so the flag is first set
                // true (AllCheckedChanged then finds nothing to tick) and then false.
                IsAllChecked = true;
            }
            // 如果每一个订单都不选择则为全不选
            if (RefundTicketInfoModels.Where(x => x.Status != TicketStatus.REFUNDED && x.Status != TicketStatus.REFUNDING_PROCESSING).All(x => !x.IsChecked))
            {
                IsAllChecked = false;
            }
            // Recomputes amount, count, cash availability and payment lines after the partner
            // ticks above.
            CountMoney();
        }

        #endregion

        #region 返回按钮命令

        /// <summary>
        /// 返回按钮命令
        /// </summary>
        private void OnBackCommand()
        {
            // Coming from the ticket-selection screen, back navigation replaces the left panel
            // with the ticket index view. Otherwise the main module's own back navigation is used.
            if (IsFromTicketView)
            {
                var view = Container.GetExportedValue<ITicketModule>().GetTicketIndexView();
                Container.GetExportedValue<IMainModule>().SetLeftView(view);
            }
            else
            {
                Container.GetExportedValue<IMainModule>().GoBackView();
            }
        }

        #endregion

        #region 查询按钮命令

        /// <summary>
        /// 查询按钮命令方法
        /// </summary>
        /// <param name="ticketNo">影票票号</param>
        private void OnQueryCommand(string ticketNo)
        {
            // Repeats the can-execute test so that a direct call with both boxes empty shows a
            // prompt instead of querying.
            if (string.IsNullOrWhiteSpace(OrderId) && string.IsNullOrWhiteSpace(TicketNo))
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("请输入订单号或者票号"), "", MessageBoxButton.OK);
                return;
            }
            // Cleared before the lookup. If a previous order's rows are loaded and select-all was
            // on, AllCheckedChanged unticks their eligible rows.
            IsAllChecked = false;
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // The order number wins when both boxes are filled; the ticket number is used
                    // only when the order-number box is blank.
                    if (!string.IsNullOrWhiteSpace(OrderId))
                    {
                        TicketOrderInfo = Container.GetExportedValue<IDataService>().GetOrderInfoByOrderNo(OrderId);
                        // Route flags are reset for the new order. Each setter reruns CountMoney
                        // only if its flag was true, and at that moment it still works on the
                        // previous rows.
                        IsRefundByCash = false;
                        IsRefundByCredit = false;
                        IsRefundByOriginal = false;
                        // Order not found: the rows and the reason are cleared and a message is
                        // shown. The return leaves the task early, and finally still clears
                        // IsBusy.
                        if (TicketOrderInfo == null)
                        {
                            IsAllChecked = false;
                            RefundTicketInfoModels = null;
                            SelectedRefundReason = null;
                            LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("订单号不存在"));
                            return;
                        }
                    }
                    else
                    {
                        TicketOrderInfo = Container.GetExportedValue<IDataService>().GetOrderInfoByTicketNo(TicketNo);
                        // The parameter is replaced with the box value so the matching row can be
                        // auto-ticked further down. On the order-number path the command parameter
                        // is kept as passed.
                        ticketNo = TicketNo;
                        IsRefundByCash = false;
                        IsRefundByCredit = false;
                        IsRefundByOriginal = false;
                        if (TicketOrderInfo == null)
                        {
                            IsAllChecked = false;
                            RefundTicketInfoModels = null;
                            SelectedRefundReason = null;
                            LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("票号不存在"));
                            return;
                        }
                    }
                    // Each ticket becomes a row with its own copied payment lines, including the
                    // config id and token. IsPrinted is true when the ticket's PrintCount is above
                    // zero, which CheckTicketsPrinted relies on.
                    List<RefundTicketInfoModel> refundTicketInfoModels = new List<RefundTicketInfoModel>();
                    TicketOrderInfo.TicketBaseInfoList.ForEach(x =>
                    {
                        var paymentMethods = new List<PaymentWayModel>();
                        x.PaymentList.ForEach(y =>
                        {
                            paymentMethods.Add(new PaymentWayModel
                            {
                                PayAmount = y.PayAmount,
                                PaymentMethodCode = y.PaymentMethodCode,
                                PaymentMethodName = y.PaymentMethodName,
                                PayCode = y.PayCode,
                                PaymentConfigId = y.PaymentConfigId,
                                Token = y.Token
                            });
                        });
                        refundTicketInfoModels.Add(new RefundTicketInfoModel
                        {
                            TicketNo = x.TicketNo,
                            SectionCode = x.SectionCode,
                            SeatCode = x.SeatCode,
                            RowName = x.RowName,
                            ColName = x.ColName,
                            TicketTypeId = x.TicketTypeId,
                            SectionName = x.SectionName,
                            AreaTypeId = x.AreaTypeId,
                            AreaTypeName = x.AreaTypeName,
                            Price = x.Price,
                            SeatTypeCode = x.SeatTypeCode,
                            RowNum = x.RowNum,
                            ColNum = x.ColNum,
                            PaymentList = paymentMethods,
                            TicketTypeName = x.TicketTypeName,
                            Status = x.Status,
                            PromotionList = x.PromotionList,
                            IsPrinted = x.PrintCount > 0
                        });
                    });
                    // The new list is assigned only after all rows are built, so bindings see the
                    // finished list in one change notification.
                    RefundTicketInfoModels = refundTicketInfoModels;

                    // Compares the session's end time with the local clock. OnConfirmRefundCommand
                    // repeats the same comparison instead of reading IsOverdue.
                    if (TicketOrderInfo.EndDateTime < DateTime.Now)
                    {
                        IsOverdue = true;
                    }
                    else
                    {
                        IsOverdue = false;
                    }
                    // Auto-ticks the looked-up ticket if it is still refundable.
                    // OnTicketCheckCommand adds its couple or triple partners and refreshes
                    // select-all.
                    if (!string.IsNullOrWhiteSpace(ticketNo))
                    {
                        var model = RefundTicketInfoModels.FirstOrDefault(x => x.TicketNo == ticketNo
                            && x.Status != TicketStatus.REFUNDED && x.Status != TicketStatus.REFUNDING_PROCESSING);
                        if (model != null)
                        {
                            model.IsChecked = true;
                            OnTicketCheckCommand(model);
                            CountMoney();
                        }
                    }
                    // A single-ticket order gets that ticket ticked automatically. If the
                    // ticket-number branch already ticked it, this sets the same state again.
                    if (RefundTicketInfoModels != null && RefundTicketInfoModels.Count == 1)
                    {
                        var model = RefundTicketInfoModels.FirstOrDefault(x => x.Status != TicketStatus.REFUNDED && x.Status != TicketStatus.REFUNDING_PROCESSING);
                        if (model != null)
                        {
                            model.IsChecked = true;
                            OnTicketCheckCommand(model);
                            CountMoney();
                        }
                    }
                }
                catch (ApiException apiEx)
                {
                    LantatoDialog.ShowApiMessage(apiEx);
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

        #endregion

        #region 清空按钮命令

        /// <summary>
        /// 清空按钮命令
        /// </summary>
        private void OnClearCommand()
        {
            // RefundTicketInfoModels is set to null before the route flags, so the CountMoney
            // calls those setters trigger return immediately without recomputing.
            try
            {
                RefundPaymentList = null;
                TicketOrderInfo = null;
                IsAllChecked = false;
                RefundTicketInfoModels = null;
                IsRefundByCash = false;
                IsRefundByCredit = false;
                IsRefundByOriginal = false;
                SelectedRefundReason = null;
                OrderId = "";
                TicketNo = "";
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 判断清空按钮命令是否可执行
        /// </summary>
        /// <returns>执行结果</returns>
        private bool OnCanClearCommand()
        {
            // Enabled while rows are loaded or either search box has non-whitespace text.
            if (RefundTicketInfoModels != null || !string.IsNullOrWhiteSpace(OrderId) || !string.IsNullOrWhiteSpace(TicketNo)) return true;
            return false;
        }

        #endregion

        /// <summary>
        /// 退款金额计算
        /// </summary>
        private void CountMoney()
        {
            // Does nothing while no rows are loaded. The amount adds every payment line of each
            // ticked row. For example, ticked tickets paid 30 + 10 and 40 give RefundAmount 80 and
            // RefundNum 2.
            if (RefundTicketInfoModels != null)
            {
                //退款金额计算
                RefundAmount = RefundTicketInfoModels.Where(x => x.IsChecked).Sum(x => x.PaymentList.Sum(y => y.PayAmount));
                RefundNum = RefundTicketInfoModels.Count(x => x.IsChecked);

                //判断订单是否需要现金退款
                var refundByCash = RefundTicketInfoModels.Exists(x => x.PaymentList.Exists(y => y.PaymentMethodCode == PaymentWayCode.POS_COUPON.ToString() || y.PaymentMethodCode == PaymentWayCode.WEIXIN.ToString()) && x.IsChecked);
                // If any ticked ticket was paid partly by POS coupon or WeChat, cash refund is
                // disabled and unticked. Unticking through the setter can re-enter CountMoney
                // once, which recomputes the same values.
                if (refundByCash)
                {
                    IsEnabledRefundByCash = false;
                    IsRefundByCash = false;
                }
                else
                {
                    // Otherwise cash is allowed unless the user is restricted to original-route
                    // refunds.
                    IsEnabledRefundByCash = !_onlyRefundByOriginal;

                }

                //退款方式列表
                var payments = new List<PaymentWayModel>();
                // Copies the payment lines of the ticked rows without config id or token.
                // SelectMany is lazy, so the copies are built when grouped or summed below.
                var checkedTickets = RefundTicketInfoModels.Where(x => x.IsChecked).ToList();
                var checkedPayments = checkedTickets.SelectMany(model =>
                {
                    var paymentMethod = new List<PaymentWayModel>();
                    model.PaymentList.ForEach(x =>
                    {
                        paymentMethod.Add(new PaymentWayModel
                        {
                            PayAmount = x.PayAmount,
                            PaymentMethodCode = x.PaymentMethodCode,
                            PaymentMethodName = x.PaymentMethodName,
                            PayCode = x.PayCode
                        });
                    });
                    return paymentMethod;
                });
                //融合原路返回记录
                if (IsRefundByOriginal)
                {
                    // Original route: lines are grouped by method code joined with pay code, and
                    // their amounts are added. For example, two tickets each paid 20 on the same
                    // card give one line of 40, while a second card gives its own line.
                    var paymentGroups = checkedPayments.GroupBy(x => x.PaymentMethodCode + x.PayCode).ToList();
                    paymentGroups.ForEach(x =>
                    {
                        payments.Add(new PaymentWayModel()
                        {
                            PayAmount = x.Sum(y => y.PayAmount),
                            PaymentMethodCode = x.First().PaymentMethodCode,
                            PaymentMethodName = x.First().PaymentMethodName,
                            PayCode = x.First().PayCode
                        });
                    });
                }
                else if (IsRefundByCash)
                {
                    // Cash route: one POS_CASH line for the whole ticked total. With the credit
                    // route or no route chosen, the list stays empty.
                    var sum = checkedPayments.Sum(x => x.PayAmount);
                    payments.Add(new PaymentWayModel()
                    {
                        PayAmount = sum,
                        PaymentMethodCode = PaymentWayCode.POS_CASH.ToString(),
                        PaymentMethodName = ResourceHelper.ToResourceString("现金")
                    });
                }
                // A new list is assigned on every call, so the snapshot taken in
                // OnConfirmRefundCommand is never changed by later recalculations.
                RefundPaymentList = payments;
            }
        }


        /// <summary>
        /// 判断要退的影票是否已经打印
        /// </summary>
        /// <returns>要退的影票是否已打印</returns>
        private bool CheckTicketsPrinted()
        {
            // With no rows this returns false, which makes needPickTicket true. Otherwise, a POS
            // channel (compared in upper case) counts as printed; any other channel needs
            // IsPrinted on every ticked row, and unticked rows are ignored.
            if (RefundTicketInfoModels == null)
            {
                return false;
            }

            // POS订单，或所有要退影票已打印，则视为已出票
            return TicketOrderInfo.ChannelTypeCode.ToUpper() == "POS" || RefundTicketInfoModels.All(t => t.IsChecked ? t.IsPrinted : true);
        }


        /// <summary>
        /// 执行出票操作
        /// </summary>
        private void PickTicket()
        {
            // Prints the tickets of the whole TicketOrderInfo, not just the ticked rows. A false
            // result throws so the caller's refund stops, and the tickets the printer reports as
            // printed get their print count raised under a new identifier.
            var printTicketService = Container.GetExportedValue<IPrinterService>().CreateTicketPrinter();
            List<TicketInfo> lstPrintedTickets;
            var result = printTicketService.PrintTickets(TicketOrderInfo, out lstPrintedTickets);
            if (!result)
            {
                throw new Exception(ResourceHelper.ToResourceString("打印失败"));
            }

            // 记数打印影票
            if (lstPrintedTickets.Count > 0)
            {
                Container.GetExportedValue<IDataService>().AddTicketPrintCount(lstPrintedTickets.Select(x => x.TicketNo).ToList(), Guid.NewGuid().ToString("N"));
            }
        }


        #region Binding Property

        /// <summary>
        /// 判断是否可选原路退款
        /// </summary>
        public bool IsEnabledRefundByOriginal
        {
            // Recomputed on every read. Only the order category 1 / order type 4 combination
            // returns false, and no order at all returns true. The TicketOrderInfo setter raises
            // the change notification for this property. It does not clear IsRefundByOriginal.
            get
            {
                //代理商的会员等级支付产生的订单，认定为线下订单，不允许原路退回
                if (TicketOrderInfo != null)
                {
                    if (TicketOrderInfo.OrderCategory == 1 && TicketOrderInfo.OrderType == 4)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 判断是否可选现金退款
        /// </summary>
        public bool IsEnabledRefundByCash
        {
            get { return _isEnabledRefundByCash; }
            // Whenever the value set is false, IsRefundByCash is cleared as well, even if the
            // enabled state did not change.
            set
            {
                if (_isEnabledRefundByCash != value)
                {
                    _isEnabledRefundByCash = value;
                    this.RaisePropertyChanged(() => IsEnabledRefundByCash);
                }

                if (!_isEnabledRefundByCash)
                {
                    IsRefundByCash = false;
                }
            }
        }

        /// <summary>
        /// 退票支付方式列表
        /// </summary>
        public List<PaymentWayModel> RefundPaymentList
        {
            get { return _refundPaymentList; }
            set
            {
                // The comparison is by reference. CountMoney always assigns a new list, so every
                // recalculation raises the notification.
                if (_refundPaymentList != value)
                {
                    _refundPaymentList = value;
                    this.RaisePropertyChanged(() => RefundPaymentList);
                }
            }
        }

        /// <summary>
        /// 退票是否过期
        /// </summary>
        public bool IsOverdue
        {
            get { return _isOverdue; }
            set
            {
                if (_isOverdue != value)
                {
                    _isOverdue = value;
                    this.RaisePropertyChanged(() => IsOverdue);
                }
            }
        }

        /// <summary>订单号</summary>
        public string OrderId
        {
            get { return _orderId; }
            set
            {
                if (_orderId != value)
                {
                    _orderId = value;
                    this.RaisePropertyChanged(() => OrderId);
                }
            }
        }

        /// <summary>票号</summary>
        public string TicketNo
        {
            get { return _ticketNo; }
            set
            {
                if (_ticketNo != value)
                {
                    _ticketNo = value;
                    this.RaisePropertyChanged(() => TicketNo);
                }
            }
        }

        /// <summary>选择票数</summary>
        public int RefundNum
        {
            get { return _refundNum; }
            set
            {
                if (_refundNum != value)
                {
                    _refundNum = value;
                    this.RaisePropertyChanged(() => RefundNum);
                }
            }
        }

        /// <summary>总金额</summary>
        public decimal RefundAmount
        {
            get { return _refundAmount; }
            set
            {
                if (_refundAmount != value)
                {
                    _refundAmount = value;
                    this.RaisePropertyChanged(() => RefundAmount);
                }
            }
        }

        /// <summary>是否来自选票界面</summary>
        public bool IsFromTicketView
        {
            get { return _isFromTicketView; }
            set
            {
                if (_isFromTicketView != value)
                {
                    _isFromTicketView = value;
                    this.RaisePropertyChanged(() => IsFromTicketView);
                }
            }
        }

        /// <summary>选择现金退款</summary>
        public bool IsRefundByCash
        {
            get { return _isRefundByCash; }
            set
            {
                if (_isRefundByCash != value)
                {
                    _isRefundByCash = value;
                    this.RaisePropertyChanged(() => IsRefundByCash);
                    // Cash route changes rerun CountMoney so the payment list switches between a
                    // single cash line and an empty list.
                    CountMoney();
                }
            }
        }

        /// <summary>选择信用退款</summary>
        public bool IsRefundByCredit
        {
            get { return _isRefundByCredit; }
            set
            {
                if (_isRefundByCredit != value)
                {
                    // Unlike the cash and original setters, the credit flag does not rerun
                    // CountMoney; it only feeds the confirm can-execute check.
                    _isRefundByCredit = value;
                    this.RaisePropertyChanged(() => IsRefundByCredit);
                }
            }
        }

        /// <summary>选择原路退款</summary>
        public bool IsRefundByOriginal
        {
            get { return _isRefundByOriginal; }
            set
            {
                if (_isRefundByOriginal != value)
                {
                    _isRefundByOriginal = value;
                    this.RaisePropertyChanged(() => IsRefundByOriginal);
                    // The original route changes the payment list shape, so CountMoney reruns to
                    // merge or drop the grouped lines.
                    CountMoney();
                }
            }
        }

        /// <summary>退款原因集合</summary>
        public List<KeyValueModel> RefundReasonList
        {
            get { return _refundReasonList; }
            set
            {
                if (_refundReasonList != value)
                {
                    _refundReasonList = value;
                    this.RaisePropertyChanged(() => RefundReasonList);
                }
            }
        }

        /// <summary>选中退款原因</summary>
        public KeyValueModel SelectedRefundReason
        {
            get { return _selectedRefundReason; }
            set
            {
                if (_selectedRefundReason != value)
                {
                    _selectedRefundReason = value;
                    this.RaisePropertyChanged(() => SelectedRefundReason);
                }
            }
        }

        /// <summary>全选</summary>
        public bool IsAllChecked
        {
            get { return _isAllChecked; }
            set
            {
                if (_isAllChecked != value)
                {
                    _isAllChecked = value;
                    this.RaisePropertyChanged(() => IsAllChecked);
                    // Runs after the notification, so a programmatic change to this flag, such as
                    // the checks in OnTicketCheckCommand or after a refund, also rewrites the row
                    // ticks.
                    AllCheckedChanged();
                }
            }
        }

        /// <summary>订单信息</summary>
        public TicketOrderInfo TicketOrderInfo
        {
            get { return _ticketOrderInfo; }
            set
            {
                if (_ticketOrderInfo != value)
                {
                    _ticketOrderInfo = value;
                    this.RaisePropertyChanged(() => TicketOrderInfo);
                    // IsEnabledRefundByOriginal is computed from the order, so its binding is
                    // refreshed along with the order.
                    this.RaisePropertyChanged(() => IsEnabledRefundByOriginal);
                }
            }
        }

        /// <summary>选订单票信息集合</summary>
        public List<RefundTicketInfoModel> RefundTicketInfoModels
        {
            get { return _refundTicketInfoModels; }
            set
            {
                if (_refundTicketInfoModels != value)
                {
                    // Only replaces the list; CountMoney is not called here, so callers recompute
                    // amounts themselves when needed.
                    _refundTicketInfoModels = value;
                    this.RaisePropertyChanged(() => RefundTicketInfoModels);
                }
            }
        }

        #endregion

        #region 处理全选

        /// <summary>
        /// 全选改变
        /// </summary>
        private void AllCheckedChanged()
        {
            // Ticks or unticks every row not refunded or awaiting approval to match IsAllChecked.
            // Couple and triple partners are not looked up here, since all eligible rows receive
            // the same state anyway.
            if (RefundTicketInfoModels == null) return;
            //座位改变
            RefundTicketInfoModels.Where(x => x.Status != TicketStatus.REFUNDED && x.Status != TicketStatus.REFUNDING_PROCESSING).ToList().ForEach(x => { x.IsChecked = IsAllChecked; });
            // Recomputes the amount, count, cash availability and payment lines for the new
            // selection.
            CountMoney();
        }


        #endregion

        #endregion
    }
}
