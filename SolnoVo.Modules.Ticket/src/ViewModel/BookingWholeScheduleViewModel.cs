/*
 * Drives a window that books every seat of one showing in a single order, takes payment for it,
 * and prints or reprints the tickets. The constructor builds the payment choices, and setting
 * ScheduleModel computes the amount due and the price hint before starting QueryScheduleInfo. That
 * query looks for an existing successful order on the showing and, if found, fills TicketOrderInfo
 * and the print status shown to the user. Submitting pays by QR code or a listed method, places
 * the order, prints each returned print code and refreshes the schedule list. Network and printer
 * work runs on background tasks bracketed by IsBusy, and most paths end with CloseWindow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Modules.Ticket.Model;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    /// <summary>
    /// 选座界面
    /// </summary>
    internal class BookingWholeScheduleViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// 下单时场次信息对象
        /// </summary>
        private ScheduleModel _scheduleModel;

        /// <summary>
        /// 打印用场次信息对象
        /// </summary>
        private ScheduleInfoModel _scheduleInfoModel;

        /// <summary>
        /// 支付方式列表
        /// </summary>
        private List<PaymentWayModel> _paymentMethodList;

        /// <summary>
        /// 选择的支付方式
        /// </summary>
        private PaymentWayModel _selectedPaymentMethod;

        /// <summary>
        /// 票种
        /// </summary>
        private TicketTypePriceModel _selectedTicketTypePriceModel;

        /// <summary>
        /// 应收金额
        /// </summary>
        private Decimal _money;

        /// <summary>
        /// 价格下游提示
        /// </summary>
        private String _priceTips;

        /// <summary>
        /// 打印票据用订单信息
        /// </summary>
        private TicketOrderInfo _ticketOrderInfo;

        /// <summary>
        /// 打票票种名称
        /// </summary>
        private String _ticketTypeName;

        /// <summary>
        /// 打票支付方式名称
        /// </summary>
        private String _paymentWayName;

        /// <summary>
        /// 场次订单打票状态
        /// </summary>
        private Int32 _scheduleOrderStatus;

        /// <summary>
        /// 场次订单打票状态名称
        /// </summary>
        private String _scheduleOrderStatusName;

        /// <summary>
        /// 服务费总额
        /// </summary>
        private Decimal _serviceFee;

        /// <summary>
        /// 欠款原因
        /// </summary>
        private KeyValueModel _selectedArrear;

        /// <summary>
        /// 欠款原因列表
        /// </summary>
        private List<KeyValueModel> _arrearsList;

        /// <summary>
        /// Builds the payment choices: the two fixed entries first, then the ticket-scene methods
        /// from the data service. Alipay variants and WeChat variants each collapse into one entry,
        /// and a cloud pay group becomes one entry per custom pay. An arrears group adds an entry
        /// and starts loading the arrears reasons. Codes not matched by any branch are not listed.
        /// The first entry ends up selected.
        /// </summary>
        public BookingWholeScheduleViewModel()
        {
            // Cash and bank card are added before any service data, so the list is never empty and
            // the First() call at the end of the constructor picks cash.
            PaymentMethodList = new List<PaymentWayModel>
                {
                    new PaymentWayModel
                        {
                            PaymentMethodCode = PaymentWayCode.CASH.ToString(),
                            PaymentMethodName = ResourceHelper.ToResourceString("现金"),
                        },
                    new PaymentWayModel
                        {
                            PaymentMethodCode = PaymentWayCode.UNIONCARD.ToString(),
                            PaymentMethodName = ResourceHelper.ToResourceString("银行卡")
                        }
                };
            //获取售票可用支付方式链表
            Container.GetExportedValue<IDataService>().GetPaymentMethodGroup((Int32)PaymentScene.TICKET)
                .IfIsNotNull(
                    x =>
                    x.ForEach(paymentWayModel =>
                        {
                            // ALIPAY and ALIPAY_CODE share one entry. Whichever code the service
                            // returns first is the one stored, and that stored code later picks
                            // the scan type in OnSubmitScheduleOrderCommand.
                            if (paymentWayModel.PaymentMethodCode == PaymentWayCode.ALIPAY_CODE.ToString() ||
                                paymentWayModel.PaymentMethodCode == PaymentWayCode.ALIPAY.ToString())
                            {
                                // Suppose the service returns ALIPAY_CODE and then ALIPAY. The
                                // first call adds an ALIPAY_CODE entry named Alipay. The second
                                // call finds that entry here and skips its own.
                                if (PaymentMethodList.Exists(
                                    y =>
                                    y.PaymentMethodCode == PaymentWayCode.ALIPAY.ToString() ||
                                    y.PaymentMethodCode == PaymentWayCode.ALIPAY_CODE.ToString()))
                                {
                                    // This return only leaves the lambda for the current service
                                    // item, so ForEach goes on to the next one.
                                    return;
                                }

                                PaymentMethodList.Add(new PaymentWayModel
                                    {
                                        PaymentMethodCode = paymentWayModel.PaymentMethodCode,
                                        PaymentMethodName = ResourceHelper.ToResourceString("支付宝"),
                                        PaymentConfigId = paymentWayModel.PaymentConfigId
                                    });
                                return;
                            }

                            // WeChat follows the same rule as Alipay: WECHAT and WECHAT_CODE map
                            // to a single entry carrying the first code seen.
                            if (paymentWayModel.PaymentMethodCode == PaymentWayCode.WECHAT_CODE.ToString() ||
                                paymentWayModel.PaymentMethodCode == PaymentWayCode.WECHAT.ToString())
                            {
                                if (PaymentMethodList.Exists(
                                    y =>
                                    y.PaymentMethodCode == PaymentWayCode.WECHAT_CODE.ToString() ||
                                    y.PaymentMethodCode == PaymentWayCode.WECHAT.ToString()))
                                {
                                    return;
                                }

                                PaymentMethodList.Add(new PaymentWayModel
                                        {
                                            PaymentMethodCode = paymentWayModel.PaymentMethodCode,
                                            PaymentMethodName = ResourceHelper.ToResourceString("微信"),
                                            PaymentConfigId = paymentWayModel.PaymentConfigId
                                        });
                                return;
                            }

                            // A cloud pay group is skipped if any CLOUDPAY entry is already
                            // listed. Otherwise each custom pay becomes its own entry.
                            if (paymentWayModel.PaymentMethodCode == PaymentWayCode.CLOUDPAY.ToString())
                            {
                                if (PaymentMethodList.Exists(
                                    y => y.PaymentMethodCode == PaymentWayCode.CLOUDPAY.ToString()))
                                {
                                    return;
                                }

                                // When CustomPays is empty nothing is added. A later CLOUDPAY
                                // group then still passes the Exists check above and may add its
                                // entries.
                                if (paymentWayModel.CustomPays.IsNotNullOrEmpty())
                                {
                                    // Every entry made here shares the CLOUDPAY code and config
                                    // id. Only PayCode, set to the custom pay id, and the display
                                    // name tell them apart, and PayCode is sent with the order as
                                    // it stands.
                                    paymentWayModel.CustomPays.ForEach(c => PaymentMethodList.Add(new PaymentWayModel
                                        {
                                           PaymentMethodCode = paymentWayModel.PaymentMethodCode,
                                           PaymentMethodName = c.CustomPayName,
                                           PaymentConfigId = paymentWayModel.PaymentConfigId,
                                           PayCode = c.CustomPayId
                                        }));
                                } 
                            }
                            else if (paymentWayModel.PaymentMethodCode == PaymentWayCode.ARREARS.ToString())
                            {
                                // The arrears entry has no duplicate check. Each ARREARS group
                                // from the service adds an entry and starts its own reason load.
                                PaymentMethodList.Add(new PaymentWayModel
                                    {
                                        PaymentMethodCode = paymentWayModel.PaymentMethodCode,
                                        PaymentMethodName = ResourceHelper.ToResourceString("欠款"),
                                        PaymentConfigId = paymentWayModel.PaymentConfigId
                                    });
                                // IsBusy is raised before the background load of arrears reasons.
                                // The finally block lowers it whether the load succeeds or fails.
                                IsBusy = true;
                                Task.Factory.StartNew(() =>
                                    {
                                        try
                                        {
                                            ArrearsList = Container.GetExportedValue<IDataService>().GetArrearsList();
                                            // With exactly one reason it is selected at once, so
                                            // an arrears payment can be submitted without a pick.
                                            // With zero or several reasons the user must choose,
                                            // because OnCanSubmitScheduleOrderCommand blocks
                                            // arrears while SelectedArrear is null.
                                            if (ArrearsList != null && ArrearsList.Count == 1)
                                            {
                                                SelectedArrear = ArrearsList.First();
                                            }
                                        }
                                        catch (ApiException ex)
                                        {
                                            // After a failed load ArrearsList stays null, so
                                            // arrears cannot be submitted in this window.
                                            LantatoDialog.ShowApiMessage(ex);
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
                        }));

            // The first entry is always cash here, because the fixed entries come before anything
            // added from the service.
            SelectedPaymentMethod = PaymentMethodList.First();
        }

        /// <summary>
        /// 打开选座图命令
        /// </summary>
        public ICommand CheckSeatMapCommand
        {
            // Each read of the property creates a new RelayCommand instance.
            get { return new RelayCommand(OnCheckSeatMapCommand); }
        }

        /// <summary>
        /// 下单命令
        /// </summary>
        public ICommand SubmitScheduleOrderCommand
        {
            get
            {
                // The enabled state comes from OnCanSubmitScheduleOrderCommand.
                return new RelayCommand(OnSubmitScheduleOrderCommand, OnCanSubmitScheduleOrderCommand);
            }
        }

        /// <summary>
        /// 是否允许提交批量场次做订单操作
        /// </summary>
        /// <returns></returns>
        private Boolean OnCanSubmitScheduleOrderCommand()
        {
            // Arrears needs a chosen reason before anything else is checked. Every method, arrears
            // included, then needs a loaded schedule whose SaleStatus is true. For example, cash
            // on a schedule with SaleStatus false is disabled.
            if (SelectedPaymentMethod.PaymentMethodCode ==
                PaymentWayCode.ARREARS.ToString() && SelectedArrear == null)
            {
                return false;
            }
            return ScheduleModel != null && ScheduleModel.SaleStatus;
        }

        /// <summary>
        /// 打印剩余票
        /// </summary>
        public ICommand PrintRemainTicketCommand
        {
            get
            {
                return new RelayCommand(OnPrintRemainTicketCommand);
            }
        }

        /// <summary>
        /// 打印剩余票据命令
        /// </summary>
        private void OnPrintRemainTicketCommand()
        {
            // TicketOrderInfo is only set by QueryScheduleInfo, when it finds a successful
            // existing order for the showing. Without one, this command does nothing and the
            // window stays open.
            if (TicketOrderInfo == null)
            {
                return;
            }

            IsBusy = true;
            //移除之前已经打印成功的票
            Task.Factory.StartNew(() =>
            {
                // Tickets already printed at least once are dropped from the shared order object
                // in place. Only unprinted tickets reach the printer, and the removed ones are
                // gone for later presses too.
                TicketOrderInfo.TicketBaseInfoList.RemoveAll(x => x.PrintCount > 0);
                try
                {
                    // A new printer is created for each press.
                    ITicketPrinter printer = Container.GetExportedValue<IPrinterService>().CreateTicketPrinter();
                    List<TicketInfo> printedTickets;
                    //进行打印票据
                    printer.PrintTickets(TicketOrderInfo,
                                            out printedTickets);
                    // printedTickets holds the tickets the printer reports as done, which may be
                    // only part of the request.
                    if (printedTickets.Count > 0)
                    {
                        // The printed tickets are removed from the order, then their print counts
                        // are recorded on the server under a fresh key. A failure in this inner
                        // block is reported but does not skip the outer finally.
                        try
                        {
                            //移除打印成功的票
                            TicketOrderInfo.TicketBaseInfoList.RemoveAll(
                                x => printedTickets.Exists(y => y.TicketNo == x.TicketNo));
                            //接价成功记录本地打印数据 防止出票机打印成功网络没有反馈成功情况下
                            Container.GetExportedValue<IDataService>().AddTicketPrintCount(
                                printedTickets.Select(y => y.TicketNo).ToList(),
                                Guid.NewGuid().ToString("N"));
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
                finally
                {
                    IsBusy = false;
                }
                // The window closes after the finally block, whether printing succeeded, partly
                // succeeded or failed.
                CloseWindow();
            });
        }

		/// <summary>
		/// 提交下单命令
		/// </summary>
		private void OnSubmitScheduleOrderCommand()
		{
			// The payment list always holds exactly one entry: either the model returned by the QR
			// pay view or the selected method itself.
			List<PaymentWayModel> paymentWayModels = new List<PaymentWayModel>();
			// The amount is written onto the selected entry object, which is the same instance
			// held in PaymentMethodList.
			SelectedPaymentMethod.PayAmount = Money;
			if (SelectedPaymentMethod.PaymentMethodCode == PaymentWayCode.ARREARS.ToString()
				&& SelectedArrear != null)
			{
				// For arrears the reason key travels as PayCode. Cloud pay entries already carry
				// their PayCode from the constructor.
				SelectedPaymentMethod.PayCode = SelectedArrear.Key;
			}

			// For Alipay and WeChat, payment is collected through a QR pay view before the order
			// is placed. The model that view returns replaces the selected entry in the order.
			if (SelectedPaymentMethod.PaymentMethodCode == PaymentWayCode.ALIPAY.ToString()
			|| SelectedPaymentMethod.PaymentMethodCode == PaymentWayCode.ALIPAY_CODE.ToString()
			|| SelectedPaymentMethod.PaymentMethodCode == PaymentWayCode.WECHAT.ToString()
			|| SelectedPaymentMethod.PaymentMethodCode == PaymentWayCode.WECHAT_CODE.ToString())
			{
				Int32 scanType;
				// Both Alipay codes map to the Alipay scan type. Both WeChat codes map to the
				// WeChat scan type.
				if (SelectedPaymentMethod.PaymentMethodCode == PaymentWayCode.ALIPAY.ToString()
				|| SelectedPaymentMethod.PaymentMethodCode == PaymentWayCode.ALIPAY_CODE.ToString())
				{
					scanType = (Int32)QrCodeScanType.AliPay;
				}
				else
				{
					scanType = (Int32)QrCodeScanType.WeChatPay;
				}

                // The window is minimized while the QR pay view is open and restored once the call
                // returns.
                WindowState = WindowState.Minimized;//最小化自己
			    var paymentWayModel = Container.GetExportedValue<IPayModule>()
					.ShowQrCodePayView(scanType, (Int32)ShowQrCodeScene.TicketNoCinema, Money, true);
                WindowState = WindowState.Normal;
				// A null result means no payment model came back. The method returns before IsBusy
				// is set and before any order is placed.
				if (paymentWayModel == null)
				{
					return;
				}

				paymentWayModels.Add(paymentWayModel);
			}
			else
			{
				paymentWayModels.Add(SelectedPaymentMethod);
			}

			// Ordering, any further payment, printing and the schedule refresh all run on one
			// background task. The finally block at the end lowers IsBusy.
			IsBusy = true;
			Task.Factory.StartNew(() =>
			{
				try
				{
					//下单 每个场次一次
					String orderKey = Guid.NewGuid().ToString("N");
					// The order contains exactly one schedule, the showing on this window. The
					// orderKey above is a fresh 32-hex-digit GUID per submit and is reused below
					// for ShowQrCodeView.
					var orderModel = new SubmitTicketsOrderModel();
					orderModel.ScheduleList = new List<SubmitTicketsOrderModel.Schedule>
                    {
                        new SubmitTicketsOrderModel.Schedule
                        {
                            ScheduleId = ScheduleModel.ScheduleId,
                            ShowDateTime = ScheduleModel.ShowDateTime,
                            ScheduleKey =ScheduleModel.ScheduleKey,
                            ThroughFlag = ScheduleModel.ThroughStatus
                        }
                    };
                    // The ticket type comes from the block-booking price of the schedule, not from
                    // SelectedTicketTypePriceModel.
                    OrderResultModel orderResultModel = Container.GetExportedValue<IDataService>()
                        .SubmitScheduleOrder(orderKey, ScheduleModel.BlockBookingPrice.TicketTypeId,
                                             orderModel, null,
                                             paymentWayModels, null);
                    // A null result, or the fail, close or cancel statuses, each show a message
                    // and stop. The window stays open and nothing is printed.
                    if (orderResultModel == null)
                    {
                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("下单失败"));
                        return;
                    }
                    if (orderResultModel.Status == OrderStatus.ORDER_FAIL)
                    {
                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("下单失败"));
                        return;
                    }
                    if (orderResultModel.Status == OrderStatus.ORDER_CLOSE)
                    {
                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("订单关闭"));
                        return;
                    }
                    if (orderResultModel.Status == OrderStatus.ORDER_CANCEL)
                    {
                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("订单取消"));
                        return;
                    }

                    // Any other non-success status means payment is still needed. The QR view is
                    // shown with the order id, order key and the PayCode from the server. Any
                    // result other than PayStatus.Success stops before printing.
                    if (orderResultModel.Status != OrderStatus.ORDER_SUCCESS)
                    {
                        var nResult = Container.GetExportedValue<IPayModule>()
                            .ShowQrCodeView(orderResultModel.OrderId, orderKey,
                                            (Int32)ShowQrCodeScene.TicketNoCinema, orderResultModel.PayCode,
                                            Money, SelectedPaymentMethod.PaymentMethodName, null);
                        if (nResult != (Int32)PayStatus.Success)//交易未成功
                        {
                           return;
                        }
                    }
                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("支付成功"), LantatoDialogIcon.None);
                    //打印票据
		            Boolean printResult = false;
                    // Each print code is a take number that leads to one order to print. With no
                    // print codes, printing is skipped and the refresh still runs.
                    if (orderResultModel.PrintCodes != null && orderResultModel.PrintCodes.Count > 0)
                    {
                        try
                        {
                            // An exception thrown while fetching or printing one code ends the
                            // ForEach. Remaining codes are not printed, but the schedule refresh
                            // and close below still run.
                            orderResultModel.PrintCodes.ForEach(x =>
                                {
                                    TicketOrderInfo orderInfo =
                                        Container.GetExportedValue<IDataService>()
                                                 .GetOrderInfoByTakeNo(x);
                                    ITicketPrinter printer =
                                        Container.GetExportedValue<IPrinterService>().
                                                  CreateTicketPrinter();
                                    // A print code with no order info is skipped silently.
                                    if (orderInfo != null)
                                    {
                                        List<TicketInfo> printedTickets;
                                        printResult = printer.PrintTickets(orderInfo,
                                                                           out printedTickets);
                                        // Tickets in printedTickets are recorded as printed on
                                        // the server. That keeps a later reprint from issuing them
                                        // again if the printer finished but the network did not
                                        // confirm.
                                        if (printedTickets.Count > 0)
                                        {
                                            // A failure to record print counts is reported, and
                                            // the loop moves on to the next print code.
                                            try
                                            {
                                                //接价成功记录本地打印数据 防止出票机打印成功网络没有反馈成功情况下
                                                Container.GetExportedValue<IDataService>().AddTicketPrintCount(
                                                    printedTickets.Select(y => y.TicketNo).ToList(),
                                                    Guid.NewGuid().ToString("N"));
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
                                    }
                                });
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

                    // The schedule cache for the selected date is cleared first, so the reload of
                    // the left-hand schedule list fetches fresh data showing the sold showing.
                    Container.GetExportedValue<IDataService>()
                             .ClearSchedulesCache(ScheduleViewModel.SelectedScheduleDate);
					ScheduleViewModel.ChangeLeftScheduleList(true);
					CloseWindow();
				}
				catch (ApiException ex)
				{
					// When ordering or refreshing throws, the window stays open and only IsBusy is
					// reset.
					LantatoDialog.ShowApiMessage(ex);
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
        /// 执行查看座位图
        /// </summary>
        private void OnCheckSeatMapCommand()
        {
            // Nothing is booked here. The flag stays set on this view model after the window
            // closes.
            IsCheckSeatMap = true;
            CloseWindow();
        }

        /// <summary>
        /// 欠款原因列表
        /// </summary>
        public List<KeyValueModel> ArrearsList
        {
            // This setter is called from the background task in the constructor.
            get { return _arrearsList; }
            set
            {
                if (_arrearsList != value)
                {
                    _arrearsList = value;
                    RaisePropertyChanged(() => ArrearsList);
                }
            }
        }

        /// <summary>
        /// 选择的欠款原因
        /// </summary>
        public KeyValueModel SelectedArrear
        {
            // OnCanSubmitScheduleOrderCommand reads this value to allow arrears payments.
            get { return _selectedArrear; }
            set
            {
                if (_selectedArrear != value)
                {
                    _selectedArrear = value;
                    RaisePropertyChanged(() => SelectedArrear);
                }
            }
        }

        /// <summary>
        /// 场次Model
        /// </summary>
        public ScheduleViewModel ScheduleViewModel { set; get; }

        /// <summary>
        /// 是否查看选座图
        /// </summary>
        public Boolean IsCheckSeatMap { set; get; }

        /// <summary>
        /// 票价提示
        /// </summary>
        public String PriceTips
        {
            get { return _priceTips; }
            set
            {
                if (_priceTips != value)
                {
                    _priceTips = value;
                    RaisePropertyChanged(() => PriceTips);
                }
            }
        }
        /// <summary>
        /// 场次
        /// </summary>
        public ScheduleModel ScheduleModel
        {
            get
            {
                return _scheduleModel;
            }

            set
            {
                // A new schedule sets the price hint and amount due, then starts QueryScheduleInfo
                // to restore any existing order.
                if (this._scheduleModel != value)
                {
                    _scheduleModel = value;
                    RaisePropertyChanged(() => ScheduleModel);
                    // This first amount is raised and then replaced at the later assignment, so
                    // the value that remains comes from the block-booking price.
                    Money = ScheduleModel.LeastPrice * ScheduleModel.HallSeatCount;
                    // The hint text depends on the price type: FILMPRICE gets one hint and any
                    // other price type gets the other. Both append SchedulePrice formatted as
                    // currency for the current culture.
                    if (_scheduleModel.BlockBookingPrice.PriceType == "FILMPRICE")
                    {
                        PriceTips = ResourceHelper.ToResourceString("以最低发行价出票") + _scheduleModel.BlockBookingPrice.SchedulePrice.ToString("C2");
                    }
                    else
                    {
                        PriceTips = ResourceHelper.ToResourceString("以场次票类价格出票") + _scheduleModel.BlockBookingPrice.SchedulePrice.ToString("C2");
                    }

                    // Price plus service fee, times every seat in the hall. For example,
                    // SchedulePrice 30, ServiceFee 2 and 100 seats give 3200.
                    Money = (_scheduleModel.BlockBookingPrice.SchedulePrice + _scheduleModel.BlockBookingPrice.ServiceFee) * ScheduleModel.HallSeatCount;
                    QueryScheduleInfo(_scheduleModel);
                }
            }
        }

        /// <summary>
        /// 应收
        /// </summary>
        public Decimal Money
        {
            get
            {
                return _money;
            }

            set
            {
                if (this._money != value)
                {
                    _money = value;
                    RaisePropertyChanged(() => Money);
                }
            }
        }



        /// <summary>
        /// 支付方式列表
        /// </summary>
        public List<PaymentWayModel> PaymentMethodList
        {
            get
            {
                return _paymentMethodList;
            }

            set
            {
                if (this._paymentMethodList != value)
                {
                    _paymentMethodList = value;
                    RaisePropertyChanged(() => PaymentMethodList);
                }
            }
        }

        /// <summary>
        /// 选择的支付方式
        /// </summary>
        public PaymentWayModel SelectedPaymentMethod
        {
            get
            {
                return _selectedPaymentMethod;
            }

            set
            {
                if (this._selectedPaymentMethod != value)
                {
                    _selectedPaymentMethod = value;
                    RaisePropertyChanged(() => SelectedPaymentMethod);
                }
            }
        }

        public ScheduleInfoModel ScheduleInfoModel
        {
            get
            {
                return _scheduleInfoModel;
            }

            set
            {
                if (_scheduleInfoModel != value)
                {
                    _scheduleInfoModel = value;
                    RaisePropertyChanged(() => ScheduleInfoModel);
                }
            }
        }

        /// <summary>
        /// 票种
        /// </summary>
        public TicketTypePriceModel SelectedTicketTypePriceModel
        {
            get { return _selectedTicketTypePriceModel; }
            set
            {
                if (_selectedTicketTypePriceModel != value)
                {
                    _selectedTicketTypePriceModel = value;
                    RaisePropertyChanged(() => SelectedTicketTypePriceModel);
                    // This setter needs ScheduleModel to be set first, since it reads its
                    // block-booking price and seat count.
                    if (_scheduleModel.BlockBookingPrice.PriceType == "FILMPRICE")
                    {
                        // Under FILMPRICE the chosen ticket type does not affect the amount: it is
                        // the lowest price times the seat count.
                        Money = ScheduleModel.LeastPrice * ScheduleModel.HallSeatCount;
                    }
                    else
                    {
                        // For other price types the amount is the ticket type price times the
                        // seats plus TotalService. For example, 35 times 100 plus 50 gives 3550.
                        Money = _selectedTicketTypePriceModel.TicketTypePrice * ScheduleModel.HallSeatCount + TotalService;
                    }
                }
            }
        }

        /// <summary>
        /// 服务费总数
        /// </summary>
        public Decimal TotalService { get; set; }

        /// <summary>
        /// 服务费
        /// </summary>
        public Decimal ServiceFee
        {
            get { return _serviceFee; }
            set
            {
                if (_serviceFee != value)
                {
                    _serviceFee = value;
                    RaisePropertyChanged(() => ServiceFee);
                }
            }
        }

        /// <summary>
        /// 打印票据用订单信息
        /// </summary>
        public TicketOrderInfo TicketOrderInfo
        {
            get { return _ticketOrderInfo; }
            set
            {
                if (_ticketOrderInfo != value)
                {
                    _ticketOrderInfo = value;
                    RaisePropertyChanged(() => TicketOrderInfo);
                }
            }
        }

        /// <summary>
        /// 打票票种名称
        /// </summary>
        public String TicketTypeName
        {
            get { return _ticketTypeName; }
            set
            {
                if (_ticketTypeName != value)
                {
                    _ticketTypeName = value;
                    RaisePropertyChanged(() => TicketTypeName);
                }
            }
        }

        /// <summary>
        /// 打票支付方式名称
        /// </summary>
        public String PaymentWayName
        {
            get { return _paymentWayName; }
            set
            {
                if (_paymentWayName != value)
                {
                    _paymentWayName = value;
                    RaisePropertyChanged(() => PaymentWayName);
                }
            }
        }

        /// <summary>
        /// 场次订单打票状态
        /// </summary>
        public Int32 ScheduleOrderStatus
        {
            get { return _scheduleOrderStatus; }
            set
            {
                if (_scheduleOrderStatus != value)
                {
                    _scheduleOrderStatus = value;
                    RaisePropertyChanged(() => ScheduleOrderStatus);
                }

                // The name is recomputed on every set, even when the value is unchanged. Values
                // other than 1, 2 or 3 leave the previous name in place.
                if (ScheduleOrderStatus == 1)
                {
                    ScheduleOrderStatusName = ResourceHelper.ToResourceString("未打票");
                }
                if (ScheduleOrderStatus == 2)
                {
                    ScheduleOrderStatusName = ResourceHelper.ToResourceString("部分打票");
                }
                if (ScheduleOrderStatus == 3)
                {
                    ScheduleOrderStatusName = ResourceHelper.ToResourceString("全部打票");
                }
            }
        }

        /// <summary>
        /// 场次订单打票状态名称
        /// </summary>
        public String ScheduleOrderStatusName
        {
            get { return _scheduleOrderStatusName; }
            set
            {
                if (_scheduleOrderStatusName != value)
                {
                    _scheduleOrderStatusName = value;
                    RaisePropertyChanged(() => ScheduleOrderStatusName);
                }
            }
        }

        /// <summary>
        /// 查询场次打票信息
        /// </summary>
        /// <param name="scheduleModel"></param>
        private void QueryScheduleInfo(ScheduleModel scheduleModel)
        {
            // Loads the hall's seat sections, flattens them into seat models, and uses the first
            // seat to look up an order on this showing. A successful order found there fills
            // TicketOrderInfo and the print summary.
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // The seat sections are looked up by the hall code of the schedule passed in,
                    // not by the current ScheduleModel property.
                    List<SectionModel> seatSectionList = Container.GetExportedValueOrDefault<IDataService>()
                                                .GetSeatSections(scheduleModel.HallCode);
                    var keyValueModels = new List<KeyValueModel>();
                    var seatInfoModelList = new List<SeatMapInfoModel>();
                    seatSectionList.ForEach(x =>
                    {
                        keyValueModels.Add(new KeyValueModel
                        {
                            Key = x.SectionCode,
                            Value = x.SectionName
                        });
                        x.Seats.ForEach(y =>
                        {
                            seatInfoModelList.Add(new SeatMapInfoModel
                            {
                                SectionCode = x.SectionCode,
                                SectionName = x.SectionName,
                                SeatCode = y.SeatCode,
                                ColName = y.ColName,
                                RowName = y.RowName,
                                RowNum = y.RowNum,
                                ColNum = y.ColNum,
                                TopPx = y.TopPx,
                                LeftPx = y.LeftPx,
                                SeatType =
                                    (SeatTypes)Enum.Parse(typeof(SeatTypes), y.SeatTypeCode),
                                Damaged = y.Damaged,
                                SeatStatus = y.Damaged ? SeatStatus.Damaged : SeatStatus.Normal,
                            });
                        });
                    });
                    SeatMapInfoModel seatMapInfoModel = seatInfoModelList.FirstOrDefault();
                    // A hall with no seats skips the lookup, and TicketOrderInfo keeps whatever
                    // value it already had.
                    if (seatMapInfoModel == null)
                    {
                        return;
                    }

                    #region 恢复已接价信息主要针对锁场

                    // The order is found through one seat only: the first seat of the first
                    // section.
                    TicketOrderInfo =
                        Container.GetExportedValue<IDataService>().GetOrderInfoBySeatInfo(
                            scheduleModel.ScheduleId,
                            seatMapInfoModel.SeatCode, scheduleModel.ThroughStatus);

                    if (TicketOrderInfo != null)
                    {
                        // A found order that is not successful is discarded, so
                        // PrintRemainTicketCommand will do nothing.
                        if (TicketOrderInfo.OrderStatus != OrderStatus.ORDER_SUCCESS)//判断订单是否是正常订单
                        {
                            TicketOrderInfo = null;
                            return;
                        }
                        if (TicketOrderInfo.TicketBaseInfoList != null
                            && TicketOrderInfo.TicketBaseInfoList.Count > 0)
                        {
                            // The summary uses only the first ticket: its type name plus the sum
                            // of its payment amounts as currency, and the name of its first
                            // payment method.
                            TicketInfo ticketInfo = TicketOrderInfo.TicketBaseInfoList.First();
                            TicketTypeName = ticketInfo.TicketTypeName +
                                             ticketInfo.PaymentList.Sum(x => x.PayAmount).ToString("C2");
                            PaymentWayName = ticketInfo.PaymentList.First().PaymentMethodName;
                            // The status comes from the ticket print counts. For example, counts
                            // 0,0 give 1; counts 1,2 give 3; counts 0,1 give 2.
                            if (TicketOrderInfo.TicketBaseInfoList.All(x => x.PrintCount == 0))
                            {
                                ScheduleOrderStatus = 1;
                            }
                            else if (TicketOrderInfo.TicketBaseInfoList.All(x => x.PrintCount > 0))
                            {
                                ScheduleOrderStatus = 3;
                            }
                            else
                            {
                                ScheduleOrderStatus = 2;
                            }
                        }
                    }
                    #endregion
                }
                catch (ApiException ex)
                {
                    // API errors are shown to the user, and the finally block still lowers IsBusy.
                    LantatoDialog.ShowApiMessage(ex);
                    return;
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }
    }
}
