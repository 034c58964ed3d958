/*
 * Keeps the sales cart for tickets and goods: tickets are grouped per schedule, each group holding
 * its seats, and goods are held as lines with quantities. Outside callers feed it through
 * AddTicket, RemoveTicket, SetSelectSchedule, CancelSelectSchedule, AddGood and the mode setters,
 * some of them marshalled onto the UI dispatcher. Changes to the ticket groups, their seat
 * collections, the goods list or a line's quantity reach event handlers that call
 * CalculateTotalFee, and its ShoppingCartItemCount gates settlement, booking and reservation. When
 * the second screen is shown, the same handlers forward seats and goods snapshots to
 * IDoubleScreenModule, while the commands open modal dialogs or swap in the payment view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.ComponentModel.Composition;
using System.Collections.ObjectModel;
using SolnoVo.Modules.Pay.Model;
using SolnoVo.Modules.Pay.View;
using System.Windows;
using System.Threading;
using System.Threading.Tasks;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Contract;
using static SolnoVo.Contract.Global;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.Threading;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// Services are looked up in Global.Container at each use rather than kept in fields, so every
    /// call goes through whatever export the container holds at that moment.
    /// </summary>
    public class ShoppingCartViewModel : LantatoViewModelBase
    {
        private decimal _totalFee;
        /// <summary>
        /// Holds seats plus goods lines, not goods quantities, as summed in CalculateTotalFee;
        /// every command that needs a non-empty cart tests it against zero.
        /// </summary>
        private decimal _shoppingCartItemCount;
        private bool _isCanSettlement;
        /// <summary>
        /// Created at construction so the constructor can subscribe to it; the goods list below
        /// stays null until AddGood first creates it.
        /// </summary>
        private ObservableCollection<TicketShoppingCartModel> _shoppingCartModels = new ObservableCollection<TicketShoppingCartModel>();
        private ObservableCollection<GoodShoppingCartModel> _goodShoppingCartModelList;
        /// <summary>
        /// Starts true because an empty cart shows the tips; CalculateTotalFee turns it off once
        /// any ticket group or goods line exists.
        /// </summary>
        private bool _shoppingCartTips = true;         
        private CardInfoModel _cardInfoModel;
        private PromoCalculateModel _promoCalculateModel;
        private decimal _couponMoney;
        private decimal _remainPayMoney;
        private bool _showPriceType = true;
        private SaleGoodMode _saleGoodMode;
        private SaleTicketMode _saleTicketMode;

        /// <summary>
        /// Set while a settlement task runs, so a second settlement started in that window returns
        /// at the guard without opening the payment view again.
        /// </summary>
        private bool _isDoing;
        private bool _isShowModifyTicketPriceButton;
        
        /// <summary>
        /// Reset to an empty string whenever the cart is cleared, by the clear command or by
        /// ClearShoppingCart.
        /// </summary>
        public string BookingCardNo;


        public ShoppingCartViewModel()
        {
            // Only the collection created by the field initializer gets this handler; a collection
            // assigned later through the TicketShoppingCartModels setter is not subscribed here.
            this.TicketShoppingCartModels.CollectionChanged += this.TicketShoppingCartModels_CollectionChanged;
        }

        #region Command 
        /// <summary>
        /// Each of these getters builds a new RelayCommand on every read, so a binding keeps the
        /// instance it read first and its can-execute delegate.
        /// </summary>
        public ICommand ModifyTicketPriceCommand
        {
            get { return new RelayCommand<TicketShoppingCartModel>(this.OnModifyTicketPriceCommand, this.OnCanModifyTicketPriceCommand); }
        }

        public ICommand DeleteScheduleSeatCommand
        {
            get { return new RelayCommand<TicketShoppingCartModel>(this.OnDeleteScheduleSeatCommand); }
        }

        public ICommand ChangeScheduleCommand
        {
            get { return new RelayCommand<TicketShoppingCartModel>(this.OnChangeScheduleCommand); }
        }

        public ICommand ClearShoppingCartCommand
        {
            get { return new RelayCommand(this.OnClearShoppingCartCommand); }
        }

        public RelayCommand SettlementCommand
        {
            get { return new RelayCommand(this.OnSettlementCommand, this.OnCanSettlementCommand); }
        }
        public ICommand DeleteGoodCommand
        {
            get { return new RelayCommand<GoodShoppingCartModel>(this.OnDeleteGoodCommand); }
        }

        public ICommand ReservedSeatCommand
        {
            get
            {
                return new RelayCommand(this.OnReservedSeatCommand, this.OnCanReservedSeatCommand);
            }
        }
        /// <summary>
        /// Booking, reservation and settlement all share this rule: enabled only while at least one
        /// seat or goods line is counted.
        /// </summary>
        private bool OnCanBookingSeatCommand()
        {
            return this.ShoppingCartItemCount > 0;
        }

        private bool OnCanReservedSeatCommand()
        {
            return this.ShoppingCartItemCount > 0;
        }

        public ICommand BookingSeatCommand
        {
            get { return new RelayCommand(this.OnBookingSeatCommand, this.OnCanBookingSeatCommand); }
        }

        public ICommand CountMinusCommand
        {
            get { return new RelayCommand<GoodShoppingCartModel>(this.OnCountMinusCommand, this.OnCanCountMinusCommand); }
        }

        public ICommand CountPlusCommand
        {
            get { return new RelayCommand<GoodShoppingCartModel>(this.OnCountPlusCommand, this.OnCanCountPlusCommand); }
        }

        /// <summary>
        /// Caps a goods line at 999; the minus command below keeps it at 1 or more, so the buttons
        /// keep a quantity within 1 to 999.
        /// </summary>
        private bool OnCanCountPlusCommand(GoodShoppingCartModel arg)
        {
            return arg.ItemQuantity < 999;
        }

        private void OnCountPlusCommand(GoodShoppingCartModel obj)
        {
            obj.ItemQuantity += 1;
        }

        private bool OnCanCountMinusCommand(GoodShoppingCartModel arg)
        {
            return arg.ItemQuantity > 1;
        }

        private void OnCountMinusCommand(GoodShoppingCartModel obj)
        {
            obj.ItemQuantity -= 1;
        }

        /// <summary>
        /// Only the front ticket group is checked: it must hold seats and have ThroughStatus false,
        /// and the user must hold the ticket price right; failing that, any goods line plus the
        /// goods price right also enables the command.
        /// </summary>
        private bool OnCanModifyTicketPriceCommand(TicketShoppingCartModel arg)
        {
            var shoppingCartModel = this.TicketShoppingCartModels.FirstOrDefault();
            if (shoppingCartModel != null && shoppingCartModel.ShoppingCartSeatModels != null && shoppingCartModel.ShoppingCartSeatModels.Count > 0 && !shoppingCartModel.ScheduleInfoModel.ThroughStatus)
            {
                if (Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_TICKET_CHANGEPRICE"))
                {
                    return true;
                }
            }

            if (this.GoodShoppingCartModelList != null && this.GoodShoppingCartModelList.Count > 0)
            {
                if (Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_GOODS_CHANGEPRICE"))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Repeats the checks of OnCanModifyTicketPriceCommand to learn which price dialogs the
        /// user may open; with both allowed, a selection dialog narrows it to one.
        /// </summary>
        private void OnModifyTicketPriceCommand(TicketShoppingCartModel obj)
        {
            bool isTicketGrant = false;
            bool isGoodsGrant = false;

            var shoppingCartModel = this.TicketShoppingCartModels.FirstOrDefault();
            if (shoppingCartModel != null && shoppingCartModel.ShoppingCartSeatModels != null && shoppingCartModel.ShoppingCartSeatModels.Count > 0 && !shoppingCartModel.ScheduleInfoModel.ThroughStatus)
            {
                if (Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_TICKET_CHANGEPRICE"))
                {
                    isTicketGrant = true;
                }
            }

            if (this.GoodShoppingCartModelList != null && this.GoodShoppingCartModelList.Count > 0)
            {
                if (Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_GOODS_CHANGEPRICE"))
                {
                    isGoodsGrant = true;
                }
            }

            if (isTicketGrant && isGoodsGrant)
            {
                ModifyPriceSelectView modifyPriceSelectView = new ModifyPriceSelectView();
                ModifyPriceSelectViewModel modifyPriceSelectViewModel = new ModifyPriceSelectViewModel();
                modifyPriceSelectView.DataContext = modifyPriceSelectViewModel;
                modifyPriceSelectView.ShowStandardDialog();
                // Result 0 cancels, 1 keeps tickets only and 2 keeps goods only; any other value
                // leaves both flags set, so both dialogs open one after the other.
                if (modifyPriceSelectViewModel.Result == 0)
                {
                    return;
                }
                if (modifyPriceSelectViewModel.Result == 1)
                {
                    isTicketGrant = true;
                    isGoodsGrant = false;
                }
                if (modifyPriceSelectViewModel.Result == 2)
                {
                    isTicketGrant = false;
                    isGoodsGrant = true;
                }
            }

            if (isTicketGrant)
            {
                ModifyTicketPriceView modifyTicketPriceView = new ModifyTicketPriceView();
                ModifyTicketPriceViewModel modifyTicketPriceViewModel = new ModifyTicketPriceViewModel();

                // The ticket dialog works on the front group, the same one the can-execute check
                // looked at, and also receives the goods list.
                modifyTicketPriceViewModel.TicketShoppingCartModel = this.TicketShoppingCartModels.FirstOrDefault();
                modifyTicketPriceViewModel.GoodShoppingCartModelList = this.GoodShoppingCartModelList;
                modifyTicketPriceView.DataContext = modifyTicketPriceViewModel;
                modifyTicketPriceView.ShowStandardDialog();
            }
            if (isGoodsGrant)
            {
                ModifyGoodPriceView modifyGoodPriceView = new ModifyGoodPriceView();
                ModifyGoodPriceViewModel modifyGoodPriceViewModel = new ModifyGoodPriceViewModel();
                modifyGoodPriceViewModel.GoodShoppingCartModelList = this.GoodShoppingCartModelList;
                modifyGoodPriceView.DataContext = modifyGoodPriceViewModel;
                modifyGoodPriceView.ShowStandardDialog();
            }
            // The dialogs get the cart's own objects rather than copies made here, so totals are
            // recomputed after they close whatever they did.
            this.CalculateTotalFee();
        }

        /// <summary>
        /// Reserves seats for the front ticket group only; a successful dialog empties the whole
        /// cart, goods included, and reloads that schedule's seat map.
        /// </summary>
        private void OnReservedSeatCommand()
        {
            var shoppingCartModel = this.TicketShoppingCartModels.FirstOrDefault();
            if (shoppingCartModel == null) return;
            // ShowStandardDialog is used as a blocking call here, since Result is read right after
            // it returns.
            var view = new ReservedSeatView();
            var reservedSeatViewModel = new ReservedSeatViewModel
            {
                ScheduleInfoModel = shoppingCartModel.ScheduleInfoModel,
                TicketShoppingCartModel = shoppingCartModel,
            };
            view.DataContext = reservedSeatViewModel;
            view.ShowStandardDialog();
            if (reservedSeatViewModel.Result)
            {
                this.ClearShoppingCart();
                //清空已选的关联座位
                Global.Container.GetExportedValue<ITicketModule>().ClearSeatData();
                // The schedule id is taken from the dialog's view model, which was given the front
                // group's schedule above.
                Global.Container.GetExportedValue<ITicketModule>().RefleshScheduleSeat(new ScheduleModel
                {
                    ScheduleId = reservedSeatViewModel.ScheduleInfoModel.ScheduleId,
                    ThroughStatus = reservedSeatViewModel.ScheduleInfoModel.ThroughStatus
                });
            }
        }

        /// <summary>
        /// Runs the deadline check on a worker task and only the dialog on the UI dispatcher. The
        /// deadline is the show time minus ReleaseBookingOrderTime minutes: a 19:30 show with 30
        /// gives 19:00, so at 19:05 booking is refused. Without POS info the deadline is the show
        /// time itself and the message gets 0.
        /// </summary>
        private void OnBookingSeatCommand()
        {
            var shoppingCartModel = this.TicketShoppingCartModels.FirstOrDefault();
            if (shoppingCartModel == null) return;

            // shoppingCartModel is captured before the task starts, so the task keeps using that
            // group even if the cart changes meanwhile.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var bookingDeadline = shoppingCartModel.ScheduleInfoModel.ShowDateTime;
                    var cinemaPosInfo = Global.Container.GetExportedValue<IDataService>().GetCinemaPosInfo(false);
                    var releaseBookingOrderTime = cinemaPosInfo == null ? 0 : cinemaPosInfo.ReleaseBookingOrderTime;
                    if (cinemaPosInfo != null)
                    {
                        bookingDeadline = shoppingCartModel.ScheduleInfoModel.ShowDateTime.AddMinutes(-cinemaPosInfo.ReleaseBookingOrderTime);
                    }
                    if (bookingDeadline < DateTime.Now)
                    {
                        LantatoDialog.ShowMessage(string.Format(ResourceHelper.ToResourceString("超过最晚预定时间"), releaseBookingOrderTime), "", MessageBoxButton.OK);
                    }
                    else
                    {
                        // Invoke is synchronous, so the worker waits until the booking dialog
                        // closes and its result has been handled before the finally block runs.
                        DispatcherHelper.UIDispatcher.Invoke(() =>
                        {
                            var view = new BookingSeatInfoView();
                            var bookingSeatInfoViewModel = new BookingSeatInfoViewModel(shoppingCartModel.ScheduleInfoModel, shoppingCartModel, releaseBookingOrderTime);
                            view.DataContext = bookingSeatInfoViewModel;
                            view.ShowStandardDialog();
                            if (bookingSeatInfoViewModel.Result)
                            {
                                this.ClearShoppingCart();
                                //清空已选的关联座位
                                Global.Container.GetExportedValue<ITicketModule>().ClearSeatData();
                                
                                Global.Container.GetExportedValue<ITicketModule>().RefleshScheduleSeat(new ScheduleModel
                                    {
                                        ScheduleId = shoppingCartModel.ScheduleInfoModel.ScheduleId,
                                        ThroughStatus = shoppingCartModel.ScheduleInfoModel.ThroughStatus
                                    });
                            }
                        });
                    }
                }
                catch (Contract.CustomException.ApiException apiEx)
                {
                    LantatoDialog.ShowApiMessage(apiEx);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowMessage(ex.Message, "", MessageBoxButton.OK);
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    // Clears the base class busy flag after every outcome, including a refused
                    // deadline and either caught exception.
                    IsBusy = false;
                }               
            });
        }

        /// <summary>
        /// Removing a line fires GoodShoppingCartModelList_CollectionChanged, attached when AddGood
        /// created the list, which recounts totals and refreshes the second screen.
        /// </summary>
        private void OnDeleteGoodCommand(GoodShoppingCartModel obj) {
            GoodShoppingCartModelList.Remove(obj);
        }

        /// <summary>
        /// Swaps the main view for the payment view on the UI thread from a worker task; the
        /// half-second sleep keeps _isDoing set after the swap, so repeated clicks in that time are
        /// turned away.
        /// </summary>
        private void OnSettlementCommand()
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (_isDoing) return;
                    _isDoing = true;
                    DispatcherHelper.UIDispatcher.Invoke(() => 
                    {
                        var payView = Global.Container.GetExportedValue<IPayModule>().GetPaymentView();
                        Global.Container.GetExportedValue<IMainModule>().SetWholeView(payView);
                        Global.Container.GetExportedValue<IMainModule>().SetIsPaying(true);
                        // A null goods list is passed to the second screen as part of entering
                        // payment, unlike the empty list the goods handlers send.
                        Global.Container.GetExportedValue<IDoubleScreenModule>().AddGood(null);             
                    });

                    // Holds the worker, and with it the _isDoing flag, for 500 ms after the
                    // payment view is shown.
                    Thread.Sleep(500);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    _isDoing = false;
                }
            });

        }

        private bool OnCanSettlementCommand()
        {
            return this.ShoppingCartItemCount > 0;
        }

        private void OnClearShoppingCartCommand()
        {
            // The simple confirmation is used unless the goods and ticket lists both exist, goods
            // are present and at least one seat is held; only that mixed case opens the dialog
            // that asks what to clear.
            if (this.GoodShoppingCartModelList == null || this.TicketShoppingCartModels == null || this.GoodShoppingCartModelList.Count == 0 || this.TicketShoppingCartModels.Sum(x => x.ShoppingCartSeatModels.Count) == 0)
            {
                var result = LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("清空购物车"), "", MessageBoxButton.YesNo, new string[] { ResourceHelper.ToResourceString("清空"), ResourceHelper.ToResourceString("取消") });
                // Cancelling here returns before BookingCardNo is reset; every other path below
                // reaches that reset.
                if (result != MessageBoxResult.Yes)
                {
                    return;
                }

                if (this.TicketShoppingCartModels != null && this.TicketShoppingCartModels.Count > 0)
                {
                    // Releases each group's seats through the ticket module before the groups are
                    // dropped; ToList iterates a snapshot, so the collection may change during the
                    // release calls without breaking the loop.
                    this.TicketShoppingCartModels.ToList().ForEach(this.OnDeleteScheduleSeatCommand);
                    // Clear raises a Reset, which recounts totals and makes the ticket handler
                    // call ClearAllTicket on the second screen.
                    this.TicketShoppingCartModels.Clear();
                }

                if (this.GoodShoppingCartModelList != null && this.GoodShoppingCartModelList.Count > 0)
                {
                    this.GoodShoppingCartModelList.Clear();
                }
            }
            else
            {
                var viewModel = new ClearShppingCartViewModel();
                var view = new ClearShppingCartView
                {
                    DataContext = viewModel
                };
                view.ShowStandardDialog();
                // Result 1 clears tickets, 2 clears goods and 3 clears both; any other value
                // clears nothing, yet BookingCardNo is still reset afterwards.
                switch (viewModel.Result)
                {
                    case 1:
                        {
                            if (this.TicketShoppingCartModels != null && this.TicketShoppingCartModels.Count > 0)
                            {
                                this.TicketShoppingCartModels.ToList().ForEach(this.OnDeleteScheduleSeatCommand);
                                this.TicketShoppingCartModels.Clear();
                            }
                            break;
                        }
                    case 2:
                        {
                            if (this.GoodShoppingCartModelList != null && this.GoodShoppingCartModelList.Count > 0)
                            {
                                this.GoodShoppingCartModelList.Clear();
                            }
                            break;
                        }
                    case 3:
                        {
                            if (this.TicketShoppingCartModels != null && this.TicketShoppingCartModels.Count > 0)
                            {
                                this.TicketShoppingCartModels.ToList().ForEach(this.OnDeleteScheduleSeatCommand);
                                this.TicketShoppingCartModels.Clear();
                            }
                            if (this.GoodShoppingCartModelList != null && this.GoodShoppingCartModelList.Count > 0)
                            {
                                this.GoodShoppingCartModelList.Clear();
                            }
                            break;
                        }
                }
            }

            this.BookingCardNo = "";
        }

        private void OnDeleteScheduleSeatCommand(TicketShoppingCartModel shoppingCartModel)
        {
            // Releases the schedule's seats by schedule id only; the group stays in the cart until
            // the caller removes or clears it.
            Global.Container.GetExportedValue<ITicketModule>().ReleaseScheduleSeats(shoppingCartModel.ScheduleInfoModel.ScheduleId);
        }

        private void OnChangeScheduleCommand(TicketShoppingCartModel shoppingCartModel)
        {
            //为跨日场次重新获取当天的场次列表
            var currentTime = shoppingCartModel.ScheduleInfoModel.ShowDateTime;
            // Shows before 06:00 belong to the previous business day: a show at 01:30 on the 12th
            // is earlier than 06:00 on the 12th, so schedules are fetched for 01:30 on the 11th.
            if (currentTime < currentTime.Date.AddHours(6))
            {
                currentTime = currentTime.AddDays(-1);
            }
            var scheduleList = Global.Container.GetExportedValue<IDataService>().GetSchedules(currentTime);
            if (scheduleList != null)
            {
                // scheduleModel is null when the fetched list lacks this schedule id, and is
                // passed to ShowFilmInfoView either way.
                var scheduleModel = scheduleList.FirstOrDefault(x => x.ScheduleId == shoppingCartModel.ScheduleInfoModel.ScheduleId);
                Global.Container.GetExportedValue<ITicketModule>().ShowFilmInfoView("", scheduleModel); 
            }

            // Only a group that is not already at the front is moved there and gets the seat view
            // opened; a front group only has the film info view shown.
            if (this.TicketShoppingCartModels.IndexOf(shoppingCartModel) != 0)
            {
                this.TicketShoppingCartModels.Move(this.TicketShoppingCartModels.IndexOf(shoppingCartModel), 0);

                var scheduleModel = new ScheduleModel { ScheduleId = shoppingCartModel.ScheduleInfoModel.ScheduleId, ThroughStatus = shoppingCartModel.ScheduleInfoModel.ThroughStatus };
                Global.Container.GetExportedValue<ITicketModule>().GoSeatView(scheduleModel);
            }
        }

        private bool OnCanCouponPayCommand()
        {
            return this.ShoppingCartItemCount > 0;
        }
        #endregion

        #region Property

        /// <summary>
        /// Computed from the user's rights on every read and never announced through
        /// RaisePropertyChanged, so a binding shows the rights as of its own read.
        /// </summary>
        public bool IsShowModifyTicketPriceButton
        {
            get
            {
                return Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_TICKET_CHANGEPRICE") || Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_GOODS_CHANGEPRICE");
            }
        }

        /// <summary>
        /// 支付ViewModel
        /// </summary>
        public PaymentViewModel PaymentViewModel { get; set; }

        /// <summary>
        /// Set without change notification; SetSaleGoodMode is the caller that also empties the
        /// goods list.
        /// </summary>
        public SaleGoodMode SaleGoodMode
        {
            get { return this._saleGoodMode; }
            set
            {
                this._saleGoodMode = value;
            }
        }

        /// <summary>
        /// ShowPriceType is recomputed on every set, even when the mode is unchanged, and is true
        /// only for NoCouponPay.
        /// </summary>
        public SaleTicketMode SaleTicketMode
        {
            get { return this._saleTicketMode; }
            set
            {
                if (this._saleTicketMode != value)
                {
                    this._saleTicketMode = value;
                    this.RaisePropertyChanged(() => this.SaleTicketMode);
                }
                this.ShowPriceType = this._saleTicketMode == SaleTicketMode.NoCouponPay;
            }
        }

        public bool ShowPriceType
        {
            get { return this._showPriceType; }
            set
            {
                if (this._showPriceType != value)
                {
                    this._showPriceType = value;
                    this.RaisePropertyChanged(() => this.ShowPriceType);
                }
            }
        }

        /// <summary>
        /// The equality check avoids repeat notifications, but CalculateTotalFee sets 0 first and
        /// then the sum, so a recount usually raises two changes.
        /// </summary>
        public decimal TotalFee
        {
            get
            {
                return this._totalFee;
            }
            set
            {
                if (this._totalFee != value)
                {
                    this._totalFee = value;
                    this.RaisePropertyChanged(() => this.TotalFee);
                }
            }
        }

        /// <summary>
        /// Also calls RaiseCanExecuteChanged on a RelayCommand from the SettlementCommand getter,
        /// since settlement depends on this count.
        /// </summary>
        public decimal ShoppingCartItemCount
        {
            get
            {
                return this._shoppingCartItemCount;
            }
            set
            {
                if (this._shoppingCartItemCount != value)
                {
                    this._shoppingCartItemCount = value;
                    this.RaisePropertyChanged(() => this.ShoppingCartItemCount);
                    this.SettlementCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public bool IsCanSettlement
        {
            get
            {
                return this._isCanSettlement;
            }
            set
            {
                if (this._isCanSettlement != value)
                {
                    this._isCanSettlement = value;
                    this.RaisePropertyChanged(() => this.IsCanSettlement);
                }
            }
        }

        public ObservableCollection<TicketShoppingCartModel> TicketShoppingCartModels
        {
            get
            {
                return this._shoppingCartModels;
            }
            // Replacing the collection here does not move the constructor's CollectionChanged
            // subscription to the new one.
            set
            {
                if (this._shoppingCartModels != value)
                {
                    this._shoppingCartModels = value;
                    this.RaisePropertyChanged(() => this.TicketShoppingCartModels);
                }
            }
        }

        public ObservableCollection<GoodShoppingCartModel> GoodShoppingCartModelList
        {
            get
            {
                return this._goodShoppingCartModelList;
            }
            // Replacing the list here attaches no CollectionChanged handler; only the list AddGood
            // creates gets one.
            set
            {
                if (this._goodShoppingCartModelList != value)
                {
                    this._goodShoppingCartModelList = value;
                    this.RaisePropertyChanged(() => this.GoodShoppingCartModelList);
                }
            }
        }

        /// <summary>
        /// 购物车提示
        /// </summary>
        public bool ShoppingCartTips
        {
            get
            {
                return this._shoppingCartTips;
            }
            set
            {
                if (this._shoppingCartTips != value)
                {
                    this._shoppingCartTips = value;
                    this.RaisePropertyChanged(() => this.ShoppingCartTips);
                }
            }
        }
        #endregion

        #region Event
        /// <summary>
        /// Runs when a goods line's quantity changes: recounts the totals, then resends the full
        /// goods snapshot to the second screen, since AddGood is given the whole list, not the one
        /// changed line.
        /// </summary>
        private void goodShoppingCartModel_ItemQuantityChanged(object sender, EventArgs e)
        {
            this.CalculateTotalFee();

            if (Global.Container.GetExportedValue<IDoubleScreenModule>().IsShowDoubleScreen())
            {
                if (this.GoodShoppingCartModelList != null && this.GoodShoppingCartModelList.Count > 0)
                {
                    var goodsList = new List<Contract.Models.Good.ShoppingGoodsInfoModel>();

                    this.GoodShoppingCartModelList.ToList().ForEach(x =>
                    {
                        // The second screen gets OriginalPrice as ItemPrice, not the possibly
                        // modified price the cart keeps.
                        var goodsInfo = new Contract.Models.Good.ShoppingGoodsInfoModel
                        {
                            ItemCode = x.ItemCode,
                            ItemName = x.ItemName,
                            ItemPrice = x.OriginalPrice,
                            ItemQuantity = x.ItemQuantity,
                            ItemType = x.ItemType,
                            MemberFlag = x.MemberFlag,
                            CategoryId = x.CategoryId
                        };

                        // Package components are copied only when the line has a list, leaving the
                        // snapshot's list unset otherwise.
                        if (x.GoodPackageInfoList != null)
                        {
                            goodsInfo.GoodPackageInfoList = x.GoodPackageInfoList.Select(y => new ShoppingGoodsInfoModel.GoodPackageInfo
                            {
                                ItemCode = y.ItemCode,
                                ItemName = y.ItemName,
                                ItemQuantity = y.ItemQuantity,
                                ExtraMoney = y.ExtraMoney,
                                GroupId = y.GroupId,
                                GroupName = y.GroupName,
                                ItemType = y.ItemType,
                                RequiredFlag = y.RequiredFlag,
                                InitialPrice = y.InitialPrice,
                                SortNo = y.SortNo
                            }).ToList();
                        }

                        goodsList.Add(goodsInfo);
                    });

                    Global.Container.GetExportedValue<IDoubleScreenModule>().AddGood(goodsList);
                }
                else
                {
                    // With no goods left, an empty list is sent in place of a snapshot.
                    Global.Container.GetExportedValue<IDoubleScreenModule>().AddGood(new List<ShoppingGoodsInfoModel>());
                }
            }
        }

        /// <summary>
        /// Runs when a seat's selected ticket type changes: recounts totals and resends that seat
        /// to the second screen under the front group's schedule, since this handler does not look
        /// up which group owns the seat.
        /// </summary>
        private void shoppingCartSeatModel_SelectedTicketTypePriceChanged(object sender, EventArgs e)
        {
            try
            {
                this.CalculateTotalFee();

                if (Global.Container.GetExportedValue<IDoubleScreenModule>().IsShowDoubleScreen())
                {
                    // A sender of any other type throws here and lands in the catch; the null
                    // check below only meets a null sender.
                    var shoppingCartSeatModel = (ShoppingCartSeatModel)sender;

                    if (shoppingCartSeatModel != null)
                    {
                        // First() throws when no group exists; the catch shows and logs it.
                        var shoppingCartModel = this.TicketShoppingCartModels.First();

                        var seatInfoModel = new Contract.Models.Ticket.SeatInfoModel
                        {
                            AreaTypeId = shoppingCartSeatModel.AreaTypeId,
                            AreaTypeName = shoppingCartSeatModel.AreaTypeName,
                            AreaTypeColor = shoppingCartSeatModel.AreaTypeColor,
                            SectionCode = shoppingCartSeatModel.SectionCode,
                            SectionName = shoppingCartSeatModel.SectionName,
                            AreaPrice = shoppingCartSeatModel.AreaPrice,
                            AreaServiceFee= shoppingCartSeatModel.AreaServiceFee,
                            SeatCode = shoppingCartSeatModel.SeatCode,
                            ColName = shoppingCartSeatModel.ColName,
                            RowName = shoppingCartSeatModel.RowName,
                            TicketTypePriceModel = new Contract.Models.Ticket.TicketTypePriceModel
                            {
                                TicketTypeId = shoppingCartSeatModel.SelectedTicketTypePriceModel.TicketTypeId,
                                TicketTypeName = shoppingCartSeatModel.SelectedTicketTypePriceModel.TicketTypeName,
                                TicketTypePrice = shoppingCartSeatModel.SelectedTicketTypePriceModel.TicketTypePrice
                            }
                        };

                        Global.Container.GetExportedValue<IDoubleScreenModule>().AddTicket(shoppingCartModel.ScheduleInfoModel, seatInfoModel);
                    }
                }
            }            
            catch (Exception ex)
            {
                LantatoDialog.ShowExceptionMessage(ex);
                Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
            }
        }

        /// <summary>
        /// Add sends each new group's schedule with a null seat, and Reset (raised by Clear) clears
        /// all tickets on the second screen; Move and Remove only recount totals.
        /// </summary>
        private void TicketShoppingCartModels_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                this.CalculateTotalFee();

                if (Global.Container.GetExportedValue<IDoubleScreenModule>().IsShowDoubleScreen())
                {
                    if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                    {
                        foreach (TicketShoppingCartModel model in e.NewItems)
                        {
                            if (model != null)
                            {
                                Global.Container.GetExportedValue<IDoubleScreenModule>().AddTicket(model.ScheduleInfoModel, null);
                            }
                        }
                    }

                    if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
                    {
                        Global.Container.GetExportedValue<IDoubleScreenModule>().ClearAllTicket();
                    }
                }
            }
            catch (Exception ex)
            {
                LantatoDialog.ShowExceptionMessage(ex);
                Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
            }
        }

        /// <summary>
        /// Seat changes within a group: Add sends each new seat under the front group's schedule
        /// and Remove drops each old seat by its SeatCode; other actions only recount totals.
        /// </summary>
        private void ShoppingCartSeatModel_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                this.CalculateTotalFee();

                if (Global.Container.GetExportedValue<IDoubleScreenModule>().IsShowDoubleScreen())
                {
                    if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                    {
                        // Uses the schedule of the group currently at the front of the cart for
                        // every added seat.
                        var shoppingCartModel = this.TicketShoppingCartModels.First();

                        foreach (ShoppingCartSeatModel item in e.NewItems)
                        {
                            var seatInfoModel = new Contract.Models.Ticket.SeatInfoModel
                            {
                                AreaTypeId = item.AreaTypeId,
                                AreaTypeName = item.AreaTypeName,
                                AreaTypeColor = item.AreaTypeColor,
                                SectionCode = item.SectionCode,
                                SectionName = item.SectionName,
                                AreaPrice = item.AreaPrice,
                                AreaServiceFee = item.AreaServiceFee,
                                SeatCode = item.SeatCode,
                                ColName = item.ColName,
                                RowName = item.RowName,
                                TicketTypePriceModel = new Contract.Models.Ticket.TicketTypePriceModel
                                {
                                    TicketTypeId = item.SelectedTicketTypePriceModel.TicketTypeId,
                                    TicketTypeName = item.SelectedTicketTypePriceModel.TicketTypeName,
                                    TicketTypePrice = item.SelectedTicketTypePriceModel.TicketTypePrice
                                }
                            };

                            Global.Container.GetExportedValue<IDoubleScreenModule>().AddTicket(shoppingCartModel.ScheduleInfoModel, seatInfoModel);
                        }
                    }

                    if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
                    {
                        foreach (ShoppingCartSeatModel item in e.OldItems)
                        {
                            // Seats are removed on the second screen by SeatCode alone, without
                            // the schedule.
                            Global.Container.GetExportedValue<IDoubleScreenModule>().RemoveTicket(item.SeatCode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LantatoDialog.ShowExceptionMessage(ex);
                Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
            }
        }

        /// <summary>
        /// Same snapshot logic as the quantity handler, run when goods lines are added, removed or
        /// cleared.
        /// </summary>
        private void GoodShoppingCartModelList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.CalculateTotalFee();

            if (Global.Container.GetExportedValue<IDoubleScreenModule>().IsShowDoubleScreen())
            {
                if (Global.Container.GetExportedValue<IDoubleScreenModule>().IsShowDoubleScreen())
                {
                    if (this.GoodShoppingCartModelList != null && this.GoodShoppingCartModelList.Count > 0)
                    {
                        var goodsList = new List<Contract.Models.Good.ShoppingGoodsInfoModel>();

                        this.GoodShoppingCartModelList.ToList().ForEach(x =>
                        {
                            var goodsInfo = new Contract.Models.Good.ShoppingGoodsInfoModel
                            {
                                ItemCode = x.ItemCode,
                                ItemName = x.ItemName,
                                ItemPrice = x.OriginalPrice,
                                ItemQuantity = x.ItemQuantity,
                                ItemType = x.ItemType,
                                MemberFlag = x.MemberFlag,
                                CategoryId = x.CategoryId
                            };

                            if (x.GoodPackageInfoList != null)
                            {
                                goodsInfo.GoodPackageInfoList = x.GoodPackageInfoList.Select(y => new ShoppingGoodsInfoModel.GoodPackageInfo
                                {
                                    ItemCode = y.ItemCode,
                                    ItemName = y.ItemName,
                                    ItemQuantity = y.ItemQuantity,
                                    ExtraMoney = y.ExtraMoney,
                                    GroupId = y.GroupId,
                                    GroupName = y.GroupName,
                                    ItemType = y.ItemType,
                                    RequiredFlag = y.RequiredFlag,
                                    InitialPrice = y.InitialPrice,
                                    SortNo = y.SortNo
                                }).ToList();
                            }

                            goodsList.Add(goodsInfo);
                        });

                        Global.Container.GetExportedValue<IDoubleScreenModule>().AddGood(goodsList);
                    }
                    else
                    {
                        Global.Container.GetExportedValue<IDoubleScreenModule>().AddGood(new List<ShoppingGoodsInfoModel>());
                    }
                }
            }
        }
        #endregion

        #region Function
        /// <summary>
        /// Resets both totals, then adds tickets and goods. Two seats whose selected types total 45
        /// and 35, plus one goods line with TotalMoney 30 and quantity 3, give TotalFee 110 and
        /// ShoppingCartItemCount 3, since a goods line counts once however many items it holds.
        /// </summary>
        private void CalculateTotalFee()
        {
            this.TotalFee = 0;

            this.ShoppingCartItemCount = 0;

            if (this.TicketShoppingCartModels != null && this.TicketShoppingCartModels.Count > 0)
            {
                this.TotalFee = this.TicketShoppingCartModels.Sum(x => x.ShoppingCartSeatModels.Sum(y => y.SelectedTicketTypePriceModel.TotalFee));

                this.ShoppingCartItemCount = this.TicketShoppingCartModels.Sum(x => x.ShoppingCartSeatModels.Count);

                //赠品
                Global.Container.GetExportedValue<ITicketModule>().ShowTicketGoodPackage();
            }
            if (this.GoodShoppingCartModelList != null && this.GoodShoppingCartModelList.Count > 0)
            {
                this.TotalFee = this.TotalFee + this.GoodShoppingCartModelList.Sum(x => x.TotalMoney);

                this.ShoppingCartItemCount = this.ShoppingCartItemCount + this.GoodShoppingCartModelList.Count;
            }

            // A group from SetSelectSchedule with no seats still hides the tips, though it adds
            // nothing to the count, so tips can be off while settlement stays disabled.
            if ((this.TicketShoppingCartModels != null && this.TicketShoppingCartModels.Count > 0) || (this.GoodShoppingCartModelList != null && this.GoodShoppingCartModelList.Count > 0))
            {
                this.ShoppingCartTips = false;
            }
            else
            {
                this.ShoppingCartTips = true;
            }
            
        }

        /// <summary>
        /// Builds cart seats on the UI thread and blocks the caller until done. Each seat gets its
        /// own price list pairing every ticket type with the seat's area price and service fee, and
        /// the selected entry is the one whose TicketTypeId matches selectTicketTypePriceModel, or
        /// null if none does.
        /// </summary>
        public void AddTicket(ScheduleInfoModel scheduleInfoModel, List<SeatInfoModel> seatInfoModels, List<TicketTypePriceModel> ticketTypePriceModels, TicketTypePriceModel selectTicketTypePriceModel, string lockOrderId)
        {
            DispatcherHelper.UIDispatcher.Invoke(() =>
            {
                var shoppingCartSeatModels = new List<ShoppingCartSeatModel>();

                // Seats are ordered by row and then column, both descending; with the Insert at
                // index 0 below, an existing group ends up with the new seats in ascending order
                // ahead of its older seats.
                seatInfoModels.OrderByDescending(o => o.RowNum).ThenByDescending(o => o.ColNum).ToList().ForEach(x => {
                    var shoppingCartTicketTypePriceModels = new List<ShoppingCartTicketTypePriceModel>();

                    ticketTypePriceModels.ForEach(y =>
                    {
                        shoppingCartTicketTypePriceModels.Add(new ShoppingCartTicketTypePriceModel
                        {
                            TicketTypeId = y.TicketTypeId,
                            TicketTypeName = y.TicketTypeName,
                            TicketTypePrice = y.TicketTypePrice,
                            AreaPrice = x.AreaPrice,
                            AreaServiceFee=x.AreaServiceFee
                        });
                    });

                    var selectedTicketTypePriceModel = shoppingCartTicketTypePriceModels.FirstOrDefault(y => y.TicketTypeId == selectTicketTypePriceModel.TicketTypeId);

                    var shoppingCartSeatModel = new ShoppingCartSeatModel
                    {
                        ShoppingCartTicketTypePriceModels = shoppingCartTicketTypePriceModels,
                        SelectedTicketTypePriceModel = selectedTicketTypePriceModel,
                        AreaTypeId = x.AreaTypeId,
                        AreaTypeName = x.AreaTypeName,
                        AreaTypeColor = x.AreaTypeColor,
                        SectionCode = x.SectionCode,
                        SectionName = x.SectionName,
                        AreaPrice = x.AreaPrice,
                        AreaServiceFee=x.AreaServiceFee,
                        SeatCode = x.SeatCode,
                        ColName = x.ColName,
                        RowName = x.RowName
                    };

                    // Subscribed so that choosing another ticket type for this seat recounts
                    // totals and updates the second screen.
                    shoppingCartSeatModel.SelectedTicketTypePriceChanged += this.shoppingCartSeatModel_SelectedTicketTypePriceChanged;

                    // A seat code repeated in seatInfoModels keeps only its first occurrence in
                    // the sorted order.
                    if (!shoppingCartSeatModels.Exists(y => y.SeatCode == x.SeatCode))
                    {
                        shoppingCartSeatModels.Add(shoppingCartSeatModel);
                    }
                });

                // Groups are matched by ScheduleId, so each schedule has at most one group as long
                // as every insert goes through this lookup.
                var shoppingCartModel = this.TicketShoppingCartModels.FirstOrDefault(x => x.ScheduleInfoModel.ScheduleId == scheduleInfoModel.ScheduleId);

                

                if (shoppingCartModel != null)
                {
                    shoppingCartModel.IsChecked = true;
                    // A blank lockOrderId keeps the lock order id the group already has.
                    if (!string.IsNullOrWhiteSpace(lockOrderId))
                    {
                        shoppingCartModel.LockOrderId = lockOrderId;
                    }
                    shoppingCartSeatModels.ForEach(x =>
                    {
                        // Seats already in the group are skipped; each new one is inserted at
                        // index 0 and raises an Add on the group's seat collection.
                        if (!shoppingCartModel.ShoppingCartSeatModels.ToList().Exists(y => y.SeatCode == x.SeatCode))
                        {
                            shoppingCartModel.ShoppingCartSeatModels.Insert(0,x);
                        }
                    });
                   

                    // Brings the group to the front, which the handlers and commands treat as the
                    // current schedule.
                    this.TicketShoppingCartModels.Move(this.TicketShoppingCartModels.IndexOf(shoppingCartModel), 0);
                }
                else
                {

                    // A new schedule replaces every other group: Clear drops them without calling
                    // ReleaseScheduleSeats and raises a Reset that clears tickets on the second
                    // screen.
                    this.TicketShoppingCartModels.Clear();

                    // Seats handed to the constructor raise no Add, so they are not forwarded one
                    // by one; the Insert below forwards only the schedule with a null seat.
                    var shoppingCartSeatModelCollection = new ObservableCollection<ShoppingCartSeatModel>(shoppingCartSeatModels);

                    // Seat changes recount the cart and reach the double screen through this
                    // handler, as for the groups SetSelectSchedule makes.
                    shoppingCartSeatModelCollection.CollectionChanged += this.ShoppingCartSeatModel_CollectionChanged;

                    this.TicketShoppingCartModels.Insert(0, new TicketShoppingCartModel
                    {
                        ScheduleInfoModel = scheduleInfoModel,
                        ShoppingCartSeatModels = shoppingCartSeatModelCollection,
                        IsChecked = true,
                        LockOrderId = lockOrderId
                    });
                }
            });
        }

        /// <summary>
        /// Removes the listed seats by SeatCode from the schedule's group, each removal raising a
        /// Remove that the seat handler forwards by SeatCode. The group itself goes only when it
        /// ends empty and is not checked, so the current schedule keeps its empty group.
        /// </summary>
        public void RemoveTicket(string scheduleId, List<SeatInfoModel> seatInfoModels)
        {
            DispatcherHelper.UIDispatcher.Invoke(() =>
            {
                var shoppingCartModel = this.TicketShoppingCartModels.FirstOrDefault(x => x.ScheduleInfoModel.ScheduleId == scheduleId);

                if (shoppingCartModel != null)
                {
                    // ToList takes a snapshot first, so removing from the collection does not
                    // disturb the query being enumerated.
                    var shoppingCartSeatModels = shoppingCartModel.ShoppingCartSeatModels.Where(x => seatInfoModels.Exists(y => y.SeatCode == x.SeatCode)).ToList();

                    shoppingCartSeatModels.ForEach(x => shoppingCartModel.ShoppingCartSeatModels.Remove(x));

                    if (shoppingCartModel.ShoppingCartSeatModels.Count == 0 && !shoppingCartModel.IsChecked)
                    {
                        this.TicketShoppingCartModels.Remove(shoppingCartModel);
                    }
                }
            });
        }

        /// <summary>
        /// Marks a schedule as current and moves or inserts it at the front, without dispatching,
        /// so it must be called on the UI thread. A group inserted here starts with no seats.
        /// </summary>
        public void SetSelectSchedule(ScheduleInfoModel scheduleInfoModel)
        {
            var shoppingCartModel = this.TicketShoppingCartModels.FirstOrDefault(x => x.ScheduleInfoModel.ScheduleId == scheduleInfoModel.ScheduleId);

            if (shoppingCartModel != null)
            {
                // Other groups keep their IsChecked flags, so more than one group can be checked;
                // CancelSelectSchedule acts on the first checked one.
                shoppingCartModel.IsChecked = true;
                this.TicketShoppingCartModels.Move(this.TicketShoppingCartModels.IndexOf(shoppingCartModel), 0);
            }
            else
            {
                shoppingCartModel = new TicketShoppingCartModel
                {
                    IsChecked = true,
                    ScheduleInfoModel = scheduleInfoModel
                };
                // The group's own seat collection gets the handler here, since seats are added to
                // it later rather than at construction.
                shoppingCartModel.ShoppingCartSeatModels.CollectionChanged += this.ShoppingCartSeatModel_CollectionChanged;
                this.TicketShoppingCartModels.Insert(0, shoppingCartModel);
            }
        }

        /// <summary>
        /// Unchecks the first checked group on the UI thread and drops it only if it holds no
        /// seats; a group with seats stays, unchecked, and RemoveTicket may remove it once it
        /// empties.
        /// </summary>
        public void CancelSelectSchedule()
        {
            DispatcherHelper.UIDispatcher.Invoke(() =>
            {
                var shoppingCartModel = this.TicketShoppingCartModels.FirstOrDefault(x => x.IsChecked);

                if (shoppingCartModel != null)
                {
                    shoppingCartModel.IsChecked = false;
                    if (shoppingCartModel.ShoppingCartSeatModels == null || shoppingCartModel.ShoppingCartSeatModels.Count == 0)
                    {
                        this.TicketShoppingCartModels.Remove(shoppingCartModel);
                    }
                }
            });
        }

        /// <summary>
        /// Clears both lists with no dispatcher and no ReleaseScheduleSeats call, unlike the clear
        /// command; each Clear raises a Reset that recounts totals.
        /// </summary>
        public void ClearShoppingCart()
        {
            if (this.TicketShoppingCartModels != null)
            {
                this.TicketShoppingCartModels.Clear();
            }

            if (this.GoodShoppingCartModelList != null)
            {
                this.GoodShoppingCartModelList.Clear();
            }

            this.BookingCardNo = "";
        }

        /// <summary>
        /// Adds or merges a goods line. On the first call the list is created and its
        /// CollectionChanged handler attached, once. New lines go to the front and subscribe to
        /// quantity changes; merged input only raises an existing line's quantity.
        /// </summary>
        public void AddGood(ShoppingGoodsInfoModel shoppingGoodsInfoModel)
        {
            if (this.GoodShoppingCartModelList == null)
            {
                this.GoodShoppingCartModelList = new ObservableCollection<GoodShoppingCartModel>();

                this.GoodShoppingCartModelList.CollectionChanged += this.GoodShoppingCartModelList_CollectionChanged;
            }

            var goodShoppingCartModel = new GoodShoppingCartModel
            {
                ItemCode = shoppingGoodsInfoModel.ItemCode,
                ItemName = shoppingGoodsInfoModel.ItemName,
                ItemPrice = shoppingGoodsInfoModel.ItemPrice,
                ItemQuantity = shoppingGoodsInfoModel.ItemQuantity,
                ItemType = shoppingGoodsInfoModel.ItemType,
                MemberFlag = shoppingGoodsInfoModel.MemberFlag,
                CategoryId = shoppingGoodsInfoModel.CategoryId
            };

            if (shoppingGoodsInfoModel.GoodPackageInfoList != null)
            {
                goodShoppingCartModel.GoodPackageInfoList = shoppingGoodsInfoModel.GoodPackageInfoList.Select(x => new GoodShoppingCartModel.GoodPackageInfo
                {
                    ItemCode = x.ItemCode,
                    ItemName = x.ItemName,
                    ItemQuantity = x.ItemQuantity,
                    ExtraMoney = x.ExtraMoney,
                    GroupId = x.GroupId,
                    GroupName = x.GroupName,
                    ItemType = x.ItemType,
                    RequiredFlag = x.RequiredFlag,
                    InitialPrice = x.InitialPrice,
                    SortNo = x.SortNo
                }).ToList();
            }

            // Packages merge only with a line of the same code and the same components; a package
            // line holding cola×1 and popcorn×1 absorbs another with those two components, but not
            // one holding sprite×1 and popcorn×1.
            if (goodShoppingCartModel.ItemType == GoodsType.P)
            {
                GoodShoppingCartModel goodShoppingCartModelTmp = null;

                this.GoodShoppingCartModelList.Where(x => x.ItemType == GoodsType.P && x.ItemCode == goodShoppingCartModel.ItemCode).ToList().ForEach(goodShoppingCart =>
                    {
                        var isSame = true;
                        // Component lists must have equal counts and each existing component must
                        // appear in the new list with the same ItemCode and ItemQuantity.
                        if (goodShoppingCart.GoodPackageInfoList.Count == goodShoppingCartModel.GoodPackageInfoList.Count)
                        {
                            goodShoppingCart.GoodPackageInfoList.ForEach(x =>
                            {
                                var goodPackageInfoTmp = goodShoppingCartModel.GoodPackageInfoList.FirstOrDefault(y => y.ItemCode == x.ItemCode && y.ItemQuantity == x.ItemQuantity);

                                if (goodPackageInfoTmp == null)
                                {
                                    isSame = false;
                                }
                            });
                        }
                        else
                        {
                            isSame = false;
                        }

                        // The loop does not stop at a match, so when several lines match, the last
                        // one in list order is chosen.
                        if (isSame)
                        {
                            goodShoppingCartModelTmp = goodShoppingCart;
                        }
                    });

                if (goodShoppingCartModelTmp != null)
                {
                    // Only the existing line's quantity changes and the list raises no
                    // CollectionChanged, so any recount here must come from that line's
                    // ItemQuantityChanged subscription.
                    goodShoppingCartModelTmp.ItemQuantity = goodShoppingCartModelTmp.ItemQuantity + goodShoppingCartModel.ItemQuantity;
                }
                else
                {
                    goodShoppingCartModel.ItemQuantityChanged += goodShoppingCartModel_ItemQuantityChanged;

                    this.GoodShoppingCartModelList.Insert(0, goodShoppingCartModel);
                }
            }
            else
            {
                // Goods other than packages merge by ItemCode alone, whatever their other fields.
                var shoppingCartModelTmp = this.GoodShoppingCartModelList.FirstOrDefault(x => x.ItemCode == goodShoppingCartModel.ItemCode);

                if (shoppingCartModelTmp != null)
                {
                    shoppingCartModelTmp.ItemQuantity = shoppingCartModelTmp.ItemQuantity + goodShoppingCartModel.ItemQuantity;
                }
                else
                {
                    goodShoppingCartModel.ItemQuantityChanged += goodShoppingCartModel_ItemQuantityChanged;

                    this.GoodShoppingCartModelList.Insert(0, goodShoppingCartModel);
                }
            }
        }
        /// <summary>
        /// Empties the goods list on every call, even when the mode is unchanged; ticket groups are
        /// kept.
        /// </summary>
        public void SetSaleGoodMode(SaleGoodMode saleGoodMode)
        {
            this.SaleGoodMode = saleGoodMode;

            if (this.GoodShoppingCartModelList != null && this.GoodShoppingCartModelList.Count > 0)
            {
                this.GoodShoppingCartModelList.Clear();
            }
        }

        /// <summary>
        /// ShowPriceType is first set from the mode held before this call; if the mode changes, the
        /// setter recomputes it from the new one and goods are cleared. Going from NoCouponPay to
        /// another mode sets it true here and then false in the setter.
        /// </summary>
        public void SetSaleTicketMode(SaleTicketMode saleTicketMode)
        {
            this.ShowPriceType = this._saleTicketMode == SaleTicketMode.NoCouponPay;

            if (this.SaleTicketMode != saleTicketMode)
            {
                this.SaleTicketMode = saleTicketMode;

                if (this.GoodShoppingCartModelList != null && this.GoodShoppingCartModelList.Count > 0)
                {
                    this.GoodShoppingCartModelList.Clear();
                }
            }
        }
        #endregion
    }
}
