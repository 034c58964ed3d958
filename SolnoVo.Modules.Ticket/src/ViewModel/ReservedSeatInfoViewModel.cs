/*
 * Backs a dialog about one reserved seat or reservation order in a schedule, offering commands to
 * lock (pick) reserved seats for sale or release reservations. The caller must fill
 * ScheduleInfoModel, ReserveSeatInfoModel, SeatMapInfoModel or SeatMapInfoModels, and
 * SeatViewModel before a command runs, because every action reads them. Each action sets IsBusy,
 * does its work in a task started with Task.Factory.StartNew, and reports failures through
 * LantatoDialog instead of rethrowing. On success it closes the dialog; release actions also
 * refresh the seat view first.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using SolnoVo.Modules.Ticket.Model;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    /// <summary>
    /// Command availability depends on SaleStatus and on user rights checked through IDataService
    /// at the time CanExecute is queried.
    /// </summary>
    public class ReservedSeatInfoViewModel : LantatoViewModelBase
    {
        public ScheduleInfoModel ScheduleInfoModel { get; set; }

        public ReserveSeatInfoModel ReserveSeatInfoModel { get; set; }


        /// <summary>
        /// Seats taken together by LockOrderSeatCommand, unlike SeatMapInfoModel, which holds the
        /// single seat used by the per-seat commands.
        /// </summary>
        public List<SeatMapInfoModel> SeatMapInfoModels { get; set; }

        /// <summary>
        /// Gates both lock commands: when false, their CanExecute returns false no matter what
        /// rights the user has.
        /// </summary>
        public bool SaleStatus { get; set; }

        /// <summary>
        /// Read-only text derived from SaleStatus, chosen between two localized resource strings,
        /// so it only changes when SaleStatus does.
        /// </summary>
        public string DisplaySaleStatus
        {
            get { return SaleStatus == true ? ResourceHelper.ToResourceString("可售") : ResourceHelper.ToResourceString("不可售"); }
        }

        #region 锁座，释放座

        /// <summary>
        /// Each property read builds a new RelayCommand, so no command state survives between
        /// reads; the same applies to every command below.
        /// </summary>
        public ICommand LockSeatCommand
        {
            get { return new GalaSoft.MvvmLight.CommandWpf.RelayCommand(OnPickTicketCommand, OnCanPickTicketCommand); }
        }

        public ICommand ReleaseSeatCommand
        {
            get { return new GalaSoft.MvvmLight.CommandWpf.RelayCommand(OnReleaseSeatCommand, OnCanReleaseSeatCommand); }
        }

        public ICommand ReleaseOrderCommand
        {
            get { return new GalaSoft.MvvmLight.CommandWpf.RelayCommand(OnReleaseOrderCommand, OnCanReleaseOrderCommand); }
        }

        public ICommand ReleaseScheduleSeatCommand
        {
            get { return new GalaSoft.MvvmLight.CommandWpf.RelayCommand(OnReleaseScheduleSeatCommand, OnCanReleaseScheduleSeatCommand); }
        }

        public ICommand LockOrderSeatCommand
        {
            get { return new GalaSoft.MvvmLight.CommandWpf.RelayCommand(OnLockOrderSeatCommand, OnCanLockOrderSeatCommand); }
        }

        /// <summary>
        /// Shared seat-map view model that performs the actual locking and is refreshed after a
        /// release; it must be non-null before any command runs.
        /// </summary>
        public SeatViewModel SeatViewModel { get; set; }

        public bool Result { get; set; }

        /// <summary>
        /// Same condition as OnCanPickTicketCommand: the seats must be on sale and the user must
        /// hold the pick right.
        /// </summary>
        private bool OnCanLockOrderSeatCommand()
        {
            return SaleStatus && Contract.Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_TICKET_RESERVATION_PICK");
        }


        private void OnLockOrderSeatCommand()
        {
            // Set before the task starts so the UI shows busy at once; the finally block inside
            // the task is the only place it is cleared.
            IsBusy = true;

            // The task is not awaited, so every exception must be handled inside it; nothing
            // escapes to the caller.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // The sale mode is switched to Reserved before locking, so the seat view
                    // treats the locked seats as picked reservations.
                    SeatViewModel.SetSaleTicketMode(SaleTicketMode.Reserved);
                    // Locks every seat in SeatMapInfoModels at once; the dialog stays open when
                    // LockSeats returns false, so the user can retry or cancel.
                    if (SeatViewModel.LockSeats(SeatMapInfoModels, LockSeatTypeEnums.Reserved))
                    {
                        this.CloseWindow();
                    }
                }
                catch (ApiException ex)
                {
                    // API errors are only shown to the user, while other exceptions below are
                    // shown and also written to the system error log.
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Contract.Global.Container.GetExportedValue<ILogService>()
                                        .WriteSystemErrorLog(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        /// <summary>
        /// All three release commands share the release right and, unlike the lock commands, do not
        /// depend on SaleStatus.
        /// </summary>
        private bool OnCanReleaseScheduleSeatCommand()
        {
            return Contract.Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_TICKET_RESERVATION_RELEASE");
        }

        private bool OnCanReleaseOrderCommand()
        {
            return Contract.Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_TICKET_RESERVATION_RELEASE");
        }

        private bool OnCanReleaseSeatCommand()
        {
            return Contract.Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_TICKET_RESERVATION_RELEASE");
        }

        private bool OnCanPickTicketCommand()
        {
           return SaleStatus && 
               Contract.Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_TICKET_RESERVATION_PICK");
        }

        private void OnReleaseScheduleSeatCommand()
        {
            // Same busy, task and error-handling pattern as the lock command, applied to a release
            // at schedule level.
            IsBusy = true;

            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Releases reserved seats for the whole schedule using only its id and
                    // ThroughStatus, without naming an order or seat.
                    Contract.Global.Container.GetExportedValue<IDataService>()
                        .ReleaseScheduleReserveSeats(
                            ScheduleInfoModel.ScheduleId,
                            ScheduleInfoModel.ThroughStatus);

                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("释放成功"), LantatoDialogIcon.Success);
                    // Re-selects the already selected schedule so the seat map reloads and shows
                    // the released seats.
                    SeatViewModel.ChangeSelectedScheduleModel(this.SeatViewModel.SelectedScheduleModel);
                    // Runs only after the release and refresh succeed; on any exception the dialog
                    // stays open.
                    CloseWindow();
                }
                catch (ApiException ex)
                {
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Contract.Global.Container.GetExportedValue<ILogService>()
                                        .WriteSystemErrorLog(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        private void OnReleaseOrderCommand()
        {
            IsBusy = true;

            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Passes null for the seat codes, so the reservation is identified only by its
                    // order id, unlike the single-seat release below.
                    Contract.Global.Container.GetExportedValue<IDataService>()
                        .ReleaseReserveSeats(
                            ScheduleInfoModel.ScheduleId,
                            ScheduleInfoModel.ThroughStatus,
                            null,
                            ReserveSeatInfoModel.ReserveOrderId);

                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("释放成功"), LantatoDialogIcon.Success);
                    SeatViewModel.ChangeSelectedScheduleModel(this.SeatViewModel.SelectedScheduleModel);
                    CloseWindow();
                }
                catch (ApiException ex)
                {
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Contract.Global.Container.GetExportedValue<ILogService>()
                                        .WriteSystemErrorLog(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        

        private void OnReleaseSeatCommand()
        {
            IsBusy = true;

            Task.Factory.StartNew(() =>
            {
                try
                {
			        // Sends a one-element list holding SeatMapInfoModel.SeatCode together with the
			        // order id, targeting just that seat of the reservation.
			        Contract.Global.Container.GetExportedValue<IDataService>()
                        .ReleaseReserveSeats(
                            ScheduleInfoModel.ScheduleId,
                            ScheduleInfoModel.ThroughStatus,
                            new List<string> { SeatMapInfoModel.SeatCode },
                            ReserveSeatInfoModel.ReserveOrderId);

                    // Success feedback, refresh and close follow the same order as in the other
                    // release commands.
                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("释放成功"), LantatoDialogIcon.Success);
                    SeatViewModel.ChangeSelectedScheduleModel(this.SeatViewModel.SelectedScheduleModel);
                    CloseWindow();
                }
                catch (ApiException ex)
                {
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Contract.Global.Container.GetExportedValue<ILogService>()
                                        .WriteSystemErrorLog(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        private void OnPickTicketCommand()
        {
            IsBusy = true;

            Task.Factory.StartNew(() =>
            {
                try
                {
                    SeatViewModel.SetSaleTicketMode(SaleTicketMode.Reserved);
                    // Wraps the single SeatMapInfoModel in a new list so it goes through the same
                    // LockSeats path as the multi-seat command.
                    if(SeatViewModel.LockSeats(new List<SeatMapInfoModel>() {SeatMapInfoModel}, LockSeatTypeEnums.Reserved))
                    {
                        this.CloseWindow();
                    }
                }
                catch (ApiException ex)
                {
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Contract.Global.Container.GetExportedValue<ILogService>()
                                        .WriteSystemErrorLog(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }
        /// <summary>
        /// The seat the per-seat commands act on; a null value makes them throw inside their task,
        /// where the general catch shows and logs it.
        /// </summary>
        public SeatMapInfoModel SeatMapInfoModel { get; set; }

        #endregion
    }
}
