/*
 * Looks up a ticket order by TakeNo, turns its status into display text and works out whether its
 * tickets can still be printed. Query and print both run on background tasks with IsBusy set for
 * their duration. After printing, tickets the printer reports as printed have their print count
 * recorded through the data service, and the form is cleared. TicketOrderInfo and
 * TicketOrderStatus both recompute IsPrintTicketEnable, and TicketOrderInfo also makes WPF
 * re-evaluate command availability on the UI thread.
 */
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    public class PickTicketViewModel : LantatoViewModelBase
    {
        public ICommand BackCommand
        {
            get
            {
                return new RelayCommand(OnBackCommand);
            }
        }

        /// <summary>
        /// Query needs a TakeNo containing at least one non-whitespace character.
        /// </summary>
        private bool OnCanQueryCommand()
        {
            return !string.IsNullOrWhiteSpace(TakeNo);
        }

        public ICommand QueryCommand
        {
            get
            {
                return new RelayCommand(OnQueryCommand, OnCanQueryCommand);
            }
        }

        /// <summary>
        /// Clear is available while either a TakeNo is typed or an order is loaded.
        /// </summary>
        private bool OnCanClearCommand()
        {
            return !string.IsNullOrWhiteSpace(TakeNo) || TicketOrderInfo != null;
        }

        public ICommand ClearCommand
        {
            get
            {
                return new RelayCommand(OnClearCommand, OnCanClearCommand);
            }
        }

        /// <summary>
        /// The print command itself is always executable; IsPrintTicketEnable carries the computed
        /// printability.
        /// </summary>
        private bool OnCanPrintTicketCommand()
        {
            return true;
        }

        public ICommand PrintTicketCommand
        {
            get
            {
                return new RelayCommand(OnPrintTicketCommand, OnCanPrintTicketCommand);
            }
        }

        /// <summary>
        /// 打印
        /// </summary>
        private void OnPrintTicketCommand()
        {
            // IsBusy is reset in the finally block whether printing succeeds, fails or throws.
            IsBusy = true;

            Task.Factory.StartNew(() =>
            {
                bool result = false;
                try
                {
                    ITicketPrinter ticketPrinter = Container.GetExportedValue<IPrinterService>().CreateTicketPrinter();

                    // PrintTickets returns overall success and, through the out list, the tickets
                    // actually printed; the two are used independently below.
                    result = ticketPrinter.PrintTickets(TicketOrderInfo, out var printedTickets);
                    if (result)
                    {
                        LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("打印成功"));
                    }
                    else
                    {
                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("打印失败"));
                    }
                    // Print counts are recorded for whatever was printed, even when overall
                    // printing failed. For example, two of three tickets printed gives a failure
                    // message and still records those two ticket numbers. The form is cleared only
                    // if recording succeeds.
                    if (printedTickets.Count > 0)
                    {
                        try
                        {
                            // The request id is a fresh GUID formatted as 32 hex digits without
                            // hyphens.
                            Container.GetExportedValue<IDataService>().AddTicketPrintCount(printedTickets.Select(x => x.TicketNo).ToList(), Guid.NewGuid().ToString("N"));
                            OnClearCommand();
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
                    // Any exception from creating the printer or printing, or one not caught by
                    // the inner block, is shown as a print failure and logged.
                    LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("打印失败"));
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        #region private function

        private void OnBackCommand()
        {
            Container.GetExportedValue<IMainModule>().GoBackView();
        }

        private void OnQueryCommand()
        {
            IsBusy = true;

            Task.Factory.StartNew(() =>
            {
                try
                {
                    // The order is stored before it is checked, so a missing order replaces the
                    // previous one with null and disables printing.
                    TicketOrderInfo = Container.GetExportedValue<IDataService>().GetOrderInfoByTakeNo(TakeNo);
                    if (TicketOrderInfo == null)
                    {
                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("取票号不存在"));
                        // Returning inside the try still runs the finally block, so IsBusy is
                        // reset.
                        return;
                    }

                    // Without a ticket list the status text is left as it was after the previous
                    // query.
                    if (TicketOrderInfo != null&&TicketOrderInfo.TicketBaseInfoList!=null)
                    {
                        switch (TicketOrderInfo.OrderStatus)
                        {
                            //支付成功--可能是已取票、未取票
                            case Contract.Models.Pay.OrderStatus.ORDER_SUCCESS:
                                // A paid order's state comes from the total print count across its
                                // tickets. Counts 0, 1 and 0 sum to 1 and show as picked up, while
                                // all zeros show as not picked up, the only status that enables
                                // printing.
                                var printCount = TicketOrderInfo.TicketBaseInfoList.Sum(x => x.PrintCount);
                                if (printCount > 0)
                                    TicketOrderStatus = ResourceHelper.ToResourceString("已取票");
                                else
                                    TicketOrderStatus = ResourceHelper.ToResourceString("未取票");
                                break;
                            default:
                                // Other statuses use the enum member name as the resource key for
                                // the display text.
                                TicketOrderStatus = ResourceHelper.ToResourceString(TicketOrderInfo.OrderStatus.ToString());
                                break;
                        }
                    }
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
                finally
                {
                    IsBusy = false;
                }
            });
        }

        private void OnClearCommand()
        {
            // TicketOrderStatus is not reset here, but the null order alone makes
            // IsPrintTicketEnable false.
            TicketOrderInfo = null;
            TakeNo = "";
        }

        #endregion

        #region property

        private bool _isPrintTicketEnable;
        public bool IsPrintTicketEnable
        {
            get { return _isPrintTicketEnable; }
            set
            {
                if (_isPrintTicketEnable != value)
                {
                    _isPrintTicketEnable = value;
                    RaisePropertyChanged(() => IsPrintTicketEnable);
                }
            }
        }

        private string _ticketOrderStatus;
        public string TicketOrderStatus
        {
            get { return _ticketOrderStatus; }
            set
            {
                if (_ticketOrderStatus != value)
                {
                    _ticketOrderStatus = value;
                    RaisePropertyChanged(() => TicketOrderStatus);
                    // Recomputed in both setters because the query sets the order first and the
                    // status second. Printing is allowed only for a loaded order whose status text
                    // equals the not-picked-up text.
                    IsPrintTicketEnable = TicketOrderInfo != null && TicketOrderStatus == ResourceHelper.ToResourceString("未取票");
                }
            }
        }

        private string _takeNo;
        public string TakeNo
        {
            get { return _takeNo; }
            set
            {
                if (_takeNo != value)
                {
                    _takeNo = value;
                    RaisePropertyChanged(() => TakeNo);
                }
            }
        }


        private TicketOrderInfo _ticketOrderInfo;
        public TicketOrderInfo TicketOrderInfo
        {
            get { return _ticketOrderInfo; }
            set
            {
                if (_ticketOrderInfo != value)
                {
                    _ticketOrderInfo = value;
                    RaisePropertyChanged(() => TicketOrderInfo);
                    IsPrintTicketEnable = TicketOrderInfo != null && TicketOrderStatus == ResourceHelper.ToResourceString("未取票");
                    // This setter can run on a background task, so the requery is marshalled to
                    // the UI dispatcher. That refreshes CanExecute checks which read
                    // TicketOrderInfo, such as Clear's.
                    DispatcherHelper.UIDispatcher.Invoke(CommandManager.InvalidateRequerySuggested);
                }
            }
        }

        private bool _isFromTicketView;
        public bool IsFromTicketView
        {
            get { return _isFromTicketView; }
            set
            {
                if (_isFromTicketView != value)
                {
                    _isFromTicketView = value;
                    RaisePropertyChanged(() => IsFromTicketView);
                }
            }
        }

        #endregion
    }
}
