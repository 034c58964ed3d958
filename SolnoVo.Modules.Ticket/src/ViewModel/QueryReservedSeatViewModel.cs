/*
 * Lets the operator look up reserved seats by mobile phone, then pick them or release them.
 * OnQueryCommand fetches the list for a phone on a background task and assigns
 * ReserveSeatInfoModels as a whole, which raises change notification. Its finally block sets
 * EmptyMessage when the list is null or empty. Releasing runs on a task, re-runs the query with
 * the record's Identifier and then calls CloseWindow. Picking calls
 * ITicketModule.ReservedToLockSeat directly. Each operation sets IsBusy and clears it in a finally
 * block, without checking it first.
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
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    class QueryReservedSeatViewModel : LantatoViewModelBase
    {
        private string _mobilePhone;
        /// <summary>
        /// A plain List, so the view refreshes only when the whole reference is replaced through
        /// the property setter, never on changes inside it.
        /// </summary>
        private List<ReserveSeatInfoModel> _reserveSeatInfoModels;
        private string _emptyMessage;

        public string EmptyMessage
        {
            get { return _emptyMessage; }
            set { this.Set(() => EmptyMessage, ref _emptyMessage, value); }
        }

        public ICommand BackCommand => new RelayCommand(OnBackCommand);
        /// <summary>
        /// The parameter is a phone number. When it is null, MobilePhone is used instead.
        /// </summary>
        public ICommand QueryCommand => new RelayCommand<string>(OnQueryCommand, OnCanQueryCommand);
        public ICommand ClearCommand => new RelayCommand(OnClearCommand, OnCanClearCommand);

        public ICommand GoSeatCommand => new RelayCommand<ReserveSeatInfoModel>(OnGoSeatCommand, OnCanGoSeatCommand);

        public ICommand RealeaseSeatCommand => new RelayCommand<ReserveSeatInfoModel>(OnRealeaseSeatCommand, OnCanRealeaseSeatCommand);

        public QueryReservedSeatViewModel()
        {
            EmptyMessage = ResourceHelper.ToResourceString("请查询留座信息");
        }

        private bool OnCanRealeaseSeatCommand(ReserveSeatInfoModel arg)
        {
            var dataService = Container.GetExportedValue<IDataService>();
            // Only the release right matters; the selected record is not inspected.
            return dataService.CheckUserRights("POS_TICKET_RESERVATION_RELEASE");
        }

        private void OnRealeaseSeatCommand(ReserveSeatInfoModel reserveSeatInfoModel)
        {
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var dataService = Container.GetExportedValue<IDataService>();

                    dataService.ReleaseReserveSeats(reserveSeatInfoModel.Schedule.ScheduleId, reserveSeatInfoModel.Schedule.ThroughStatus, null, reserveSeatInfoModel.ReserveOrderId);
                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("释放成功"));
                    // Refreshes the list using the record's own Identifier rather than
                    // MobilePhone. That call starts its own task, so execution goes on to
                    // CloseWindow without waiting for the new list.
                    OnQueryCommand(reserveSeatInfoModel.Identifier);

                    // Reached only if the release and the toast did not throw.
                    CloseWindow();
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
                    IsBusy = false;
                }
            });
        }

        private bool OnCanGoSeatCommand(ReserveSeatInfoModel reserveSeatInfoModel)
        {
            var dataService = Container.GetExportedValue<IDataService>();
            // SaleStatus is tested first, so the rights lookup is skipped for schedules that are
            // not on sale.
            return reserveSeatInfoModel.Schedule.SaleStatus && dataService.CheckUserRights("POS_TICKET_RESERVATION_PICK");
        }


        /// <summary>
        /// Runs on the calling thread, so IsBusy is set and cleared around a blocking call. If
        /// ReservedToLockSeat throws, the error is shown and IsBusy is still cleared.
        /// </summary>
        private void OnGoSeatCommand(ReserveSeatInfoModel reserveSeatInfoModel)
        {
            IsBusy = true;

            try
            {
                var ticketModule = Container.GetExportedValue<ITicketModule>();
                ScheduleModel scheduleModel = new ScheduleModel { ScheduleId = reserveSeatInfoModel.Schedule.ScheduleId, ThroughStatus = reserveSeatInfoModel.Schedule.ThroughStatus, };
                ticketModule.ReservedToLockSeat(scheduleModel, reserveSeatInfoModel.Seats);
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
                IsBusy = false;
            }
        }

        private void OnBackCommand()
        {
            var mainModule = Container.GetExportedValue<IMainModule>();
            mainModule.GoBackView();
        }

        /// <summary>
        /// The parameter is ignored; only MobilePhone decides whether the query is enabled.
        /// </summary>
        bool OnCanQueryCommand(string phone)
        {
            return !string.IsNullOrWhiteSpace(MobilePhone);
        }

        void OnQueryCommand(string phone)
        {
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var dataService = Container.GetExportedValue<IDataService>();

                    // `??` replaces only null, so an empty parameter is sent as it is. For
                    // example, a null parameter with MobilePhone "123" queries "123".
                    ReserveSeatInfoModels = dataService.GetReserveSeatList(phone ?? MobilePhone);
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
                    // Also runs after an exception. In that case the assignment was skipped, so
                    // the previous list decides whether the message changes.
                    if (ReserveSeatInfoModels == null || ReserveSeatInfoModels.Count == 0)
                    {
                        EmptyMessage = ResourceHelper.ToResourceString("没有可售场次的留座信息");
                    }
                    IsBusy = false;
                }
            });
        }

        private bool OnCanClearCommand()
        {
            return !string.IsNullOrWhiteSpace(MobilePhone);
        }

        private void OnClearCommand()
        {
            MobilePhone = "";
            // Sets the list to null rather than to an empty list. EmptyMessage keeps its current
            // text.
            ReserveSeatInfoModels = null;
        }

        public List<ReserveSeatInfoModel> ReserveSeatInfoModels
        {
            get
            {
                return _reserveSeatInfoModels;
            }
            set
            {
                // A reference comparison: assigning the same list instance raises no notification,
                // even if its contents changed.
                if (_reserveSeatInfoModels != value)
                {
                    _reserveSeatInfoModels = value;
                    this.RaisePropertyChanged(() => ReserveSeatInfoModels);
                }
            }
        }

        public string MobilePhone
        {
            get
            {
                return _mobilePhone;
            }
            set
            {
                // String equality compares values, so notification fires only when the text
                // actually changes.
                if (_mobilePhone != value)
                {
                    _mobilePhone = value;
                    this.RaisePropertyChanged(() => MobilePhone);
                }
            }
        }
    }
}
