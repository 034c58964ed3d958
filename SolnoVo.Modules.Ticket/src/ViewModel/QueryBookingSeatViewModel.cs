/*
 * Lets the operator look up booking seat records by memory number, mobile phone or card number,
 * and then pick or release the seats. Search input comes from the three text properties or from a
 * command parameter, passes through OnQueryCommand and reaches Query on a background task. Query
 * refills BookingSeatInfoModels on the UI dispatcher and sets EmptyMessage when the list ends up
 * empty. The query, pick and release commands share IsBusy: each returns early while it is set,
 * and its task clears it in a finally block. Commands are enabled through
 * IDataService.CheckUserRights, and picking also needs the schedule's SaleStatus.
 */
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    class QueryBookingSeatViewModel : LantatoViewModelBase
    {

        private string _mobilePhone;
        private string _memoryNumber;
        private string _cardNo;
        /// <summary>
        /// The collection is bound by the view. Query and release change it in place, while
        /// OnClearCommand swaps in a new instance, which relies on Set raising PropertyChanged.
        /// </summary>
        private ObservableCollection<BookingSeatInfoModel> _seatInfoModels;
        private string _identifierTypeName;
        /// <summary>
        /// Starts as the prompt set in the constructor and is replaced only in Query's finally
        /// block. Nothing here sets it back to the prompt.
        /// </summary>
        private string _emptyMessage;

        public string EmptyMessage
        {
            get { return _emptyMessage; }
            set { this.Set(() => EmptyMessage, ref _emptyMessage, value); }
        }
        public string IdentifierTypeName
        {
            get { return _identifierTypeName; }
            set { this.Set(() => IdentifierTypeName, ref _identifierTypeName, value); }
        }
        public ObservableCollection<BookingSeatInfoModel> BookingSeatInfoModels
        {
            get { return _seatInfoModels; }
            set { this.Set(() => BookingSeatInfoModels, ref _seatInfoModels, value); }
        }
        public string MobilePhone
        {
            get { return _mobilePhone; }
            set { this.Set(() => MobilePhone, ref _mobilePhone, value); }
        }
        public string MemoryNumber
        {
            get { return _memoryNumber; }
            set { this.Set(() => MemoryNumber, ref _memoryNumber, value); }
        }
        public string CardNo
        {
            get { return _cardNo; }
            set { this.Set(() => CardNo, ref _cardNo, value); }
        }

        /// <summary>
        /// Each getter builds a new RelayCommand on every read, so every CanExecute check below
        /// calls the container and the data service again.
        /// </summary>
        public ICommand BackCommand => new RelayCommand(OnBackCommand);
        /// <summary>
        /// The parameter is expected as { identifierType, identifier }. A null parameter or a blank
        /// identifier falls back to the text fields.
        /// </summary>
        public ICommand QueryCommand => new RelayCommand<string[]>(OnQueryCommand, OnCanQueryCommand);
        public ICommand ReadCardCommand => new RelayCommand(OnReadCardCommand);
        public ICommand ClearCommand => new RelayCommand(OnClearCommand, OnCanClearCommand);

        public ICommand GoSeatCommand => new RelayCommand<BookingSeatInfoModel>(OnGoSeatCommand, OnCanGoSeatCommand);

        public ICommand RealeaseSeatCommand => new RelayCommand<BookingSeatInfoModel>(OnRealeaseSeatCommand, OnCanRealeaseSeatCommand);

        public QueryBookingSeatViewModel()
        {
            // Created up front so that Clear, AddRange and Remove never meet a null collection.
            BookingSeatInfoModels = new ObservableCollection<BookingSeatInfoModel>();
            EmptyMessage = ResourceHelper.ToResourceString("请查询预定信息");
        }

        /// <summary>
        /// Only the release right matters here; the selected record is not inspected.
        /// </summary>
        private bool OnCanRealeaseSeatCommand(BookingSeatInfoModel arg)
        {
            var dataService = Container.GetExportedValue<IDataService>();
            return dataService.CheckUserRights("POS_TICKET_BOOKING_RELEASE");
        }

        private void OnRealeaseSeatCommand(BookingSeatInfoModel seatInfoModel)
        {
            if (IsBusy)
            {
                return;
            }

            // Only OK continues, with the two buttons given localized texts. Cancelling returns
            // before IsBusy is touched, so nothing needs to be undone.
            if (LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("释放订票整单座位二次确认提示"), "", System.Windows.MessageBoxButton.OKCancel,
               new[] { ResourceHelper.ToResourceString("释放"), ResourceHelper.ToResourceString("取消") }) != System.Windows.MessageBoxResult.OK)
            {
                return;
            }

            IsBusy = true;

            Task.Factory.StartNew(() =>
            {
                try
                {
                    var dataService = Container.GetExportedValue<IDataService>();
                    dataService.ReleaseBookingSeats(seatInfoModel.Schedule.ScheduleId, seatInfoModel.Schedule.ThroughStatus, null, seatInfoModel.BookingOrderId);

                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("释放成功"));

                    // The collection is bound to the UI, so the row is removed on the dispatcher.
                    // This is reached only after ReleaseBookingSeats returned without throwing, so
                    // a failed release keeps the row visible.
                    DispatcherHelper.UIDispatcher.Invoke(() =>
                    {
                        BookingSeatInfoModels.Remove(seatInfoModel);
                    });
                }
                catch (ApiException ex)
                {
                    // API errors are only shown; other exceptions are shown and also written to
                    // the system error log.
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (System.Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);

                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    // Runs after success or failure, so a failed release never leaves the screen
                    // stuck as busy.
                    IsBusy = false;
                }
            });
        }

        private bool OnCanGoSeatCommand(BookingSeatInfoModel bookingSeatInfoModel)
        {
            var dataService = Container.GetExportedValue<IDataService>();
            // SaleStatus is tested first, so the rights lookup is skipped when the schedule is not
            // on sale.
            return bookingSeatInfoModel.Schedule.SaleStatus && dataService.CheckUserRights("POS_TICKET_BOOKING_PICK");
        }

        private void OnGoSeatCommand(BookingSeatInfoModel bookingSeatInfoModel)
        {
            if (IsBusy)
                return;

            IsBusy = true;

            Task.Factory.StartNew(() =>
            {
                try
                {
                    var ticketModule = Container.GetExportedValue<ITicketModule>();
                    // Only ScheduleId and ThroughStatus are copied into a fresh ScheduleModel for
                    // the ticket module.
                    var scheduleModel = new ScheduleModel
                    {
                        ScheduleId = bookingSeatInfoModel.Schedule.ScheduleId,
                        ThroughStatus = bookingSeatInfoModel.Schedule.ThroughStatus,
                    };
                    // The identifier is forwarded only when IdentifierType is exactly "cardNo"
                    // (case-sensitive). A booking found by "phoneNo" or "memoryNo" passes ""
                    // instead.
                    ticketModule.BookingToLockSeat(scheduleModel, bookingSeatInfoModel.Seats, bookingSeatInfoModel.IdentifierType == "cardNo" ? bookingSeatInfoModel.Identifier : "");
                }
                catch (System.Exception ex)
                {
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    LantatoDialog.ShowExceptionMessage(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        private void OnBackCommand()
        {
            var mainModule = Container.GetExportedValue<IMainModule>();
            mainModule.GoBackView();
        }

        /// <summary>
        /// Enabled when any one of the three fields has non-whitespace text. The command parameter
        /// is not looked at.
        /// </summary>
        bool OnCanQueryCommand(string[] value)
        {
            return !string.IsNullOrWhiteSpace(MobilePhone)
                || !string.IsNullOrWhiteSpace(MemoryNumber)
                || !string.IsNullOrWhiteSpace(CardNo);
        }

        /// <summary>
        /// Runs synchronously on the calling thread: from a background task in OnQueryCommand, or
        /// directly from OnReadCardCommand. Both callers clear the list first, so when the result
        /// is empty the list simply stays empty.
        /// </summary>
        private void Query(string identifierType, string identifier)
        {
            try
            {
                var dataService = Container.GetExportedValue<IDataService>();

                var result = dataService.GetBookingSeatList(identifierType, identifier);

                DispatcherHelper.UIDispatcher.Invoke(() =>
                {
                    if (result.IsNotNullOrEmpty())
                    {
                        BookingSeatInfoModels.Clear();
                        BookingSeatInfoModels.AddRange(result);
                    }
                });
            }
            catch (ApiException ex)
            {
                LantatoDialog.ShowApiMessage(ex);
            }
            catch (System.Exception ex)
            {
                LantatoDialog.ShowExceptionMessage(ex);

                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
            }
            finally
            {
                // This block also runs after an exception, so a failed query with no rows still
                // shows the no-result message.
                DispatcherHelper.UIDispatcher.Invoke(() =>
                {
                    if (BookingSeatInfoModels.IsNotNullOrEmpty() == false)
                    {
                        EmptyMessage = ResourceHelper.ToResourceString("没有未结束场次的预订信息");
                    }
                });
            }
        }

        void OnQueryCommand(string[] values)
        {
            if (IsBusy) return;
            IsBusy = true;

            string identifierType = "";
            string identifier = "";
            // A non-null parameter must hold at least two elements, type first and identifier
            // second.
            if (values != null)
            {
                identifierType = values[0];
                identifier = values[1];
            }
            // The fallback order is memory number, then mobile phone, then card number. For
            // example, with MemoryNumber blank and MobilePhone "123", the query becomes
            // ("phoneNo", "123"). If all three are blank it becomes "cardNo" with whatever CardNo
            // holds.
            if (string.IsNullOrWhiteSpace(identifier))
            {
                if (!string.IsNullOrWhiteSpace(_memoryNumber))
                {
                    identifierType = "memoryNo";
                    identifier = _memoryNumber;
                }
                else if (!string.IsNullOrWhiteSpace(_mobilePhone))
                {
                    identifierType = "phoneNo";
                    identifier = _mobilePhone;
                }
                else
                {
                    identifierType = "cardNo";
                    identifier = _cardNo;
                }
            }


            // Cleared on the UI thread before the task starts, so old rows disappear at once,
            // before any result arrives.
            BookingSeatInfoModels.Clear();

            Task.Factory.StartNew(() =>
            {
                try
                {
                    Query(identifierType, identifier);
                }
                finally
                {
                    // IsBusy is cleared here rather than in Query, because OnReadCardCommand also
                    // calls Query and never sets IsBusy.
                    IsBusy = false;
                }
            });
        }

        /// <summary>
        /// Reads a card through the member module. If no card comes back, the list is cleared and
        /// nothing is queried. Otherwise Query runs on this thread with the card's number and type
        /// "cardNo".
        /// </summary>
        private void OnReadCardCommand()
        {
            var memberModule = Container.GetExportedValue<IMemberModule>();

            var card = memberModule.GetCardInfo();
            if (card == null)
            {
                BookingSeatInfoModels.Clear();
                return;
            }

            BookingSeatInfoModels.Clear();
            Query("cardNo", card.CardNo);
        }

        /// <summary>
        /// Only MobilePhone decides whether clearing is allowed.
        /// </summary>
        private bool OnCanClearCommand()
        {
            return !string.IsNullOrWhiteSpace(MobilePhone);
        }

        private void OnClearCommand()
        {
            MobilePhone = "";
            // Replaces the collection instead of clearing it. MemoryNumber, CardNo and
            // EmptyMessage keep their values.
            BookingSeatInfoModels = new ObservableCollection<BookingSeatInfoModel>();
        }
    }
}
