/*
 * Backs a detail view for one seat's ticket within a ticket order. It offers three actions:
 * reprint this seat, reprint the whole order, or refund the seat. It also exposes display values
 * derived from the ticket and order, such as the amount paid, member card numbers and a
 * changed-price label. Both reprint actions share the same flow. First a guard sends orders that
 * were never picked up to the pick-ticket view. Then the user is asked for authorization, and the
 * printing runs on a background task while IsBusy is held true. Whenever the printer reports
 * tickets as printed, they are reported back through IDataService.AddTicketPrintCount.
 */
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    /// <summary>
    /// Display state comes from the two model objects passed to the constructor, and the three
    /// commands act on them.
    /// </summary>
    public class SeatOrderInfoViewModel : LantatoViewModelBase
    {
        private TicketOrderInfo _ticketOrderInfo;
        private TicketInfo _ticketInfo;

        /// <summary>
        /// The order field is assigned directly, so no change notification is raised for it. The
        /// ticket goes through the TicketInfo setter, which also computes ChangePriceStr and raises
        /// notifications.
        /// </summary>
        public SeatOrderInfoViewModel(TicketOrderInfo ticketOrderInfo, TicketInfo ticketInfo)
        {
            _ticketOrderInfo = ticketOrderInfo;
            this.TicketInfo = ticketInfo;

            var dService = Container.GetExportedValue<IDataService>();

            // The channel code is compared after ToUpper, so "pos" or "Pos" also match. In that
            // case Seller is the operator's user name; every other code, null or blank, gives a
            // null Seller.
            this.Seller = (!string.IsNullOrWhiteSpace(ticketOrderInfo.ChannelTypeCode) && ticketOrderInfo.ChannelTypeCode.ToUpper() == "POS") ?
                ticketOrderInfo.OperatorUserName
                : null;
            // Both visibility flags are read once here from the user's rights and are not
            // refreshed afterwards.
            this.IsShowPrintTicket = dService.CheckUserRights("POS_TICKET_AGAIN_PRINT");
            this.IsShowRefundTicket = dService.CheckUserRights("POS_OTHERS_TICKET_REFUND");
        }

        /// <summary>
        /// 退票
        /// </summary>
        public ICommand RefundTicketCommand
        {
            // Each read of the property builds a new RelayCommand; the commands keep no state of
            // their own.
            get
            {
                return new RelayCommand(OnRefundTicketCommand);
            }
        }

        /// <summary>
        /// 补印当前座位票
        /// </summary>
        public ICommand PrintTicketCommand
        {
            get
            {
                return new RelayCommand(OnPrintTicketCommand);
            }
        }

        /// <summary>
        /// 补印全部
        /// </summary>
        public ICommand PrintOrderTicketCommand
        {
            get
            {
                return new RelayCommand(OnPrintOrderTicketCommand);
            }
        }

        /// <summary>
        /// 补印当前座位票
        /// </summary>
        private void OnPrintTicketCommand()
        {
            // The picked-up check applies only to successful orders; orders in any other status go
            // straight to authorization. A PrintCount sum of 0 means no ticket in the order has
            // been printed yet. For example, counts 0, 0, 0 send the user to the pick-ticket view,
            // while 0, 1, 0 allow the reprint.
            if (TicketOrderInfo.OrderStatus == OrderStatus.ORDER_SUCCESS)
            {
                var printCount = TicketOrderInfo.TicketBaseInfoList.Sum(x => x.PrintCount);
                if (printCount == 0)
                {
                    //当前订单，影票未取票成功 需要先补印全部操作
                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("当前订单尚未取票,请先取票"), LantatoDialogIcon.Fail);
                    CloseWindow();
                    //到取票页面
                    var pickTicketView = Container.GetExportedValue<ITicketModule>().GetPickTicketView(true, TicketOrderInfo.PrintCode);
                    Container.GetExportedValue<IMainModule>().SetWholeView(pickTicketView);
                    return;
                }
            }

            // Authorization is asked on the UI thread before any background work starts. A refusal
            // returns with IsBusy never set.
            var isSuccess = Container.GetExportedValue<ILoginModule>().CheckAuthorization(
               "POS_TICKET_AGAIN_PRINT_AUTH", false, null);
            if (!isSuccess)
            {
                return;
            }

            this.IsBusy = true;
            // Printing runs off the UI thread. The finally block clears IsBusy whether printing
            // succeeds, fails or throws.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // This prints only the current seat's ticket, using the order for context.
                    isSuccess = Container.GetExportedValue<IPrinterService>().CreateTicketPrinter().PrintTicket(TicketOrderInfo, TicketInfo);
                    if (isSuccess)
                    {
                        LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("打印成功"), LantatoDialogIcon.Success);
                        CloseWindow();

                        //通知服务端，当前座位票已打印成功
                        try
                        {
                            // This sits in its own try so that a failure to record the print count
                            // is reported separately. The ticket has already printed, and the
                            // "print failed" path is not reached. ApiException is caught before
                            // the general Exception so that server messages are shown by
                            // ShowApiMessage.
                            var dataService = Container.GetExportedValue<IDataService>();
                            var ticketNoList = new List<string>() { TicketInfo.TicketNo };
                            // A fresh 32-character GUID in "N" format is generated for every call,
                            // so each reprint is sent as a separate request.
                            dataService.AddTicketPrintCount(ticketNoList, Guid.NewGuid().ToString("N"));
                        }
                        catch (Contract.CustomException.ApiException ex)
                        {
                            LantatoDialog.ShowApiMessage(ex);
                        }
                        catch (Exception ex)
                        {
                            LantatoDialog.ShowExceptionMessage(ex);
                            Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                        }
                    }
                    else
                    {
                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("打印失败"), "", System.Windows.MessageBoxButton.OK, null, null, true);
                    }
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    this.IsBusy = false;
                }
            });
        }

        /// <summary>
        /// 补印当前订单全部影票
        /// </summary>
        private void OnPrintOrderTicketCommand()
        {
            // This is the same picked-up guard as the single-seat reprint, applied to the whole
            // order.
            if (TicketOrderInfo.OrderStatus == OrderStatus.ORDER_SUCCESS)
            {
                var printCount = TicketOrderInfo.TicketBaseInfoList.Sum(x => x.PrintCount);
                if (printCount == 0)
                {
                    //当前订单，影票未取票成功 需要先补印全部操作
                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("当前订单尚未取票,请先取票"), LantatoDialogIcon.Fail);
                    CloseWindow();
                    //到取票页面
                    var pickTicketView = Container.GetExportedValue<ITicketModule>().GetPickTicketView(true, TicketOrderInfo.PrintCode);
                    Container.GetExportedValue<IMainModule>().SetWholeView(pickTicketView);
                    return;
                }
            }

            // Both reprint paths ask for the same authorization with the same arguments.
            var isSuccess = Container.GetExportedValue<ILoginModule>().CheckAuthorization(
               "POS_TICKET_AGAIN_PRINT_AUTH", false, null);
            if (!isSuccess)
            {
                return;
            }

            this.IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                // The RemoveAll below changes the order's TicketBaseInfoList in place, not a copy.
                // Refunded and failed tickets are dropped from the object itself, so later
                // PrintCount sums, and any other holder of the same order, no longer see them.
                try
                {
                    //已退票和出票失败的票不补印
                    this.TicketOrderInfo.TicketBaseInfoList.RemoveAll(x => x.Status == TicketStatus.REFUNDED || x.Status == TicketStatus.ITEM_FAILED);
                    //开始打印
                    List<TicketInfo> printedTickets;
                    // PrintTickets reports overall success and, separately, the list of tickets it
                    // actually printed. That list can be non-empty even when the overall result is
                    // false.
                    isSuccess = Container.GetExportedValue<IPrinterService>().CreateTicketPrinter().PrintTickets(TicketOrderInfo, out printedTickets);
                    if (isSuccess)
                    {
                        LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("打印成功"), LantatoDialogIcon.Success);
                        CloseWindow();
                    }
                    else
                    {
                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("打印失败"), "", System.Windows.MessageBoxButton.OK, null, null, true);
                    }

                    // The tickets the printer reports as printed are sent to the server's
                    // print-count call here, even when the overall result is false.
                    // printedTickets is assumed non-null even when PrintTickets returns false.
                    if (printedTickets.Count > 0)
                    {
                        //将打印失败的票通知服务端
                        try
                        {
                            // Only the ticket numbers of printed tickets are sent, with a new
                            // request GUID. A failure here is shown and logged without changing
                            // the success or failure message already displayed.
                            Container.GetExportedValue<IDataService>().AddTicketPrintCount(printedTickets.Select(y => y.TicketNo).ToList(), Guid.NewGuid().ToString("N"));
                        }
                        catch (Contract.CustomException.ApiException ex)
                        {
                            LantatoDialog.ShowApiMessage(ex);
                        }
                        catch (Exception ex)
                        {
                            LantatoDialog.ShowExceptionMessage(ex);
                            Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    this.IsBusy = false;
                }
            });
        }

        /// <summary>
        /// 退票
        /// </summary>
        private void OnRefundTicketCommand()
        {
            this.IsShowMark = true;

            //请审批授权
            var isSuccess = Container.GetExportedValue<ILoginModule>().CheckAuthorization(
                "POS_OTHERS_TICKET_REFUND_AUTH", true, null);
            // IsShowMark is raised before the authorization prompt. It is lowered only when
            // authorization is refused; on success the window closes instead.
            if (!isSuccess)
            {
                this.IsShowMark = false;
                return;
            }

            CloseWindow();
            // The refund view is opened for this seat's ticket number only, not for the whole
            // order.
            var refundTicketView = Container.GetExportedValue<ITicketModule>().GetRefundTicketView(this.TicketInfo.TicketNo);
            Container.GetExportedValue<IMainModule>().SetWholeView(refundTicketView);
        }

        /// <summary>
        /// 是否显示补打当前影票按钮
        /// </summary>
        public bool IsShowPrintTicket { get; set; }

        /// <summary>
        /// 是否显示当前影票退票按钮
        /// </summary>
        public bool IsShowRefundTicket { get; set; }

        /// <summary>
        /// 实付价格
        /// </summary>
        public decimal Money
        {
            get
            {
                if (this.TicketInfo != null)
                {
                    // Price is added to the service, channel and agent fees. For example, 30 + 2 +
                    // 1 + 0.5 gives 33.5. A null ticket gives 0.
                    return this.TicketInfo.Price + this.TicketInfo.ServiceFee + this.TicketInfo.ChannelFee + this.TicketInfo.AgentFee;
                }
                return 0;
            }
        }

        /// <summary>
        /// 实付金额
        /// </summary>
        public decimal TotalPayAmt
        {
            get
            {
                // A missing ticket or payment list gives 0. Otherwise this is the sum of PayAmount
                // over every payment, whatever its method.
                if (_ticketInfo == null || _ticketInfo.PaymentList == null)
                {
                    return 0;
                }
                return _ticketInfo.PaymentList.Sum(p => p.PayAmount);
            }
        }

        public TicketOrderInfo TicketOrderInfo
        {
            get { return _ticketOrderInfo; }
            set
            {

                // The setter compares references, so assigning the same object again raises no
                // notification.
                if (_ticketOrderInfo != value)
                {
                    _ticketOrderInfo = value;
                    this.RaisePropertyChanged(() => this.TicketOrderInfo);
                }
            }
        }

        public TicketInfo TicketInfo
        {
            get { return _ticketInfo; }
            set
            {
                if (_ticketInfo != value)
                {
                    _ticketInfo = value;
                    this.RaisePropertyChanged(() => this.TicketInfo);
                    // CardNoList is derived from the ticket's payments, so it is notified together
                    // with TicketInfo.
                    this.RaisePropertyChanged(() => this.CardNoList);

                    // ChangePrice is divided by 100 and formatted as currency in the current
                    // culture. For example, 3550 becomes 35.50 in the local currency format,
                    // inserted into the localized label. Zero, negative or null values clear the
                    // label to an empty string.
                    if (value != null &&
                        value.ChangePrice > 0
                        )
                    {
                        ChangePriceStr = string.Format(ResourceHelper.ToResourceString("改后价显示"), (value.ChangePrice / 100m).ToString("C2"));
                    }
                    else
                    {
                        ChangePriceStr = "";
                    }
                }
            }
        }

        public string CardNoList
        {
            get
            {
                // The result is "--" when there is no ticket, no payments, or no member-card
                // payment.
                var cardNoList = string.Empty;
                if (_ticketInfo == null)
                {
                    return "--";
                }
                if (_ticketInfo.PaymentList != null && _ticketInfo.PaymentList.Count > 0)
                {
                    _ticketInfo.PaymentList.ForEach(x =>
                    {
                        // The payment method is compared to the enum member's name as an exact,
                        // case-sensitive string.
                        if (x.PaymentMethodCode == PaymentWayCode.MemberCard.ToString())
                        {
                            cardNoList += x.PayCode + "+";
                        }
                    });
                }

                if (string.IsNullOrWhiteSpace(cardNoList))
                {
                    return "--";
                }
                // Each card's PayCode is appended with a trailing '+'. For example, "A1" and "B2"
                // build "A1+B2+", which trims to "A1+B2". Trim removes '+' from both ends, so a
                // code that starts or ends with '+' loses it too.
                return cardNoList.Trim(new char[] { '+' });
            }

        }


        public bool IsPrint
        {
            get
            {
                if (this._ticketInfo != null)
                {
                    // The ticket counts as printed once its own PrintCount is at least 1; other
                    // tickets in the order are not considered.
                    return this._ticketInfo.PrintCount > 0;
                }
                return false;
            }
        }


        public string ChannelType
        {
            get
            {
                if (this._ticketOrderInfo == null)
                {
                    return "";
                }

                // This matches the order's ChannelType text exactly, while the constructor's
                // Seller check uses ChannelTypeCode. A counter sale shows a localized label, and
                // any other channel shows the operator's user name.
                if (this._ticketOrderInfo.ChannelType == "POS端")
                {
                    return ResourceHelper.ToResourceString("影院柜台");
                }

                return this._ticketOrderInfo.OperatorUserName;
            }
        }

        private string _changePriceStr;
        public string ChangePriceStr
        {
            get
            {
                return _changePriceStr;
            }
            set
            {
                // Notification is raised only when the string actually changes, so repeated empty
                // assignments from the TicketInfo setter do not refresh bindings.
                if (this._changePriceStr != value)
                {
                    _changePriceStr = value;
                    this.RaisePropertyChanged(() => this.ChangePriceStr);
                }
            }
        }

        private string _seller;
        /// <summary>
        /// 销售人
        /// </summary>
        public string Seller
        {
            get
            {
                return _seller;
            }
            set
            {
                // Seller is set once in the constructor. The change check lets a later assignment
                // update bindings without duplicate notifications.
                if (_seller != value)
                {
                    _seller = value;
                    this.RaisePropertyChanged(() => this.Seller);
                }
            }
        }
    }
}
