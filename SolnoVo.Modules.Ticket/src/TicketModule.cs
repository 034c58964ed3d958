/*
 * Exported through MEF as both ITicketModule and IModule, this builds the ticket tab's views once
 * on the UI thread and swaps the tab content between the schedule list and the seat map, loading a
 * showing's map on a background task. Seat locks held by this till are kept as one record per
 * showing and rewritten to an XML file after every change. Releasing calls the server first, then
 * the pay module's cart, the records and finally the map. Other modules and the data service are
 * reached through the global container, and most failures end in ShowException rather than
 * reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Frame;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Modules.Ticket.Model;
using SolnoVo.Modules.Ticket.View;
using SolnoVo.Modules.Ticket.ViewModel;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Ticket
{
    [Export(typeof(ITicketModule)),
    Export(typeof(IModule))]
    public class TicketModule : IModule, ITicketModule
    {
        /// <summary>
        /// Seats this till holds locked, saved beside the program so that a later start releases
        /// what a crash or power loss left locked.
        /// </summary>
        private static readonly string LockSeatsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ScheduleLockSeats.xml");

        /// <summary>
        /// Records of held seats, at most one per showing, because AddLockRecord reuses a record
        /// with the same ScheduleId. Every change to this list and every file save happens inside
        /// lock on it, since calls come from the UI thread and from background tasks.
        /// </summary>
        private readonly List<ScheduleSeatsModel> _lockRecords = new List<ScheduleSeatsModel>();
        private TicketIndexView _ticketIndexView;
        private ScheduleView _scheduleView;
        private ScheduleViewModel _scheduleViewModel;
        private SeatView _seatView;
        private SeatView _doubleScreenSeatView;
        private SeatViewModel _seatViewModel;
        /// <summary>
        /// Stays None until a mode is set; GetTicketIndexView switches to Sale only while it is
        /// still None, so a mode set earlier survives showing the tab again.
        /// </summary>
        private SaleTicketMode _saleTicketMode = SaleTicketMode.None;

        #region views

        /// <summary>
        /// The ticket tab: one container that holds the schedule view or the seat view. Showing it
        /// again refreshes the schedules, and entering the tab puts the sale mode back to Sale.
        /// </summary>
        public object GetTicketIndexView()
        {
            // On the first call the views were just built and already show the schedule view, so
            // only later calls refresh the left list, and only while the schedule view rather than
            // the seat map is the content.
            if (!EnsureViews())
            {
                DispatcherHelper.UIDispatcher.Invoke((Action)(() =>
                {
                    if (_ticketIndexView.ContentHost.Content == _scheduleView)
                    {
                        _scheduleViewModel.ChangeLeftScheduleList(true);
                    }
                }));
            }
            if (_saleTicketMode == SaleTicketMode.None)
            {
                SetSaleTicketMode(SaleTicketMode.Sale);
            }
            return _ticketIndexView;
        }

        /// <summary>
        /// Creates the views on the UI thread the first time; true when it did.
        /// </summary>
        private bool EnsureViews()
        {
            var created = false;
            // Invoke blocks until the delegate has run, so created is set before it is returned.
            // Creation is checked and done on the UI thread only, which runs one delegate at a
            // time, so the views are built once even when several threads call in.
            DispatcherHelper.UIDispatcher.Invoke((Action)(() =>
            {
                if (_ticketIndexView == null)
                {
                    _scheduleViewModel = new ScheduleViewModel { TicketModule = this };
                    _scheduleView = new ScheduleView { DataContext = _scheduleViewModel };
                    _seatViewModel = new SeatViewModel { TicketModule = this };
                    _seatView = new SeatView { DataContext = _seatViewModel };
                    // The customer screen gets its own view of the same seat map: one element
                    // can't stand in two windows.
                    _doubleScreenSeatView = new SeatView { DataContext = _seatViewModel };
                    _ticketIndexView = new TicketIndexView();
                    // The tab starts on the schedule view, which is why GetTicketIndexView skips
                    // its refresh on the call that created the views.
                    _ticketIndexView.ContentHost.Content = _scheduleView;
                    created = true;
                }
            }));
            return created;
        }

        public object GetScheduleView()
        {
            EnsureViews();
            return _scheduleView;
        }

        public object GetSeatView()
        {
            EnsureViews();
            return _seatView;
        }

        public void GoScheduleView()
        {
            EnsureViews();
            DispatcherHelper.UIDispatcher.Invoke((Action)(() =>
            {
                _ticketIndexView.ContentHost.Content = _scheduleView;
                // Clears any package view that ShowTicketGoodPackage put under the seat map before
                // the list is reloaded.
                _ticketIndexView.PackageHost.Content = null;
                _scheduleViewModel.ChangeLeftScheduleList(true);
            }));
        }

        public void SwitchScheduleView()
        {
            GoScheduleView();
        }

        public void GoSeatView()
        {
            EnsureViews();
            DispatcherHelper.UIDispatcher.Invoke((Action)(() => _ticketIndexView.ContentHost.Content = _seatView));
        }

        /// <summary>
        /// Opens the seat map of a showing: loads it, tells the cart which showing is selected,
        /// shows the seat view and sends it to the customer screen.
        /// </summary>
        public void GoSeatView(ScheduleModel scheduleModel)
        {
            GoSeatView();
            // IsBusy is set before the task starts so the map shows busy at once; OpenSeatMap
            // clears it in its finally whether loading succeeds or fails.
            _seatViewModel.IsBusy = true;
            // The bool result is not used here; OpenSeatMap shows its own errors.
            Task.Factory.StartNew(() => OpenSeatMap(scheduleModel));
        }

        /// <summary>
        /// Loads the map on the calling thread and then does the UI steps through the dispatcher.
        /// It returns false after showing the error when either part throws, which ToLockSeat uses
        /// to skip locking.
        /// </summary>
        private bool OpenSeatMap(ScheduleModel scheduleModel)
        {
            try
            {
                // ScheduleInfoModel is read only after this call returns, so the pay module and
                // the customer screen get the showing that was just loaded.
                _seatViewModel.ChangeSelectedScheduleModel(scheduleModel);
                DispatcherHelper.UIDispatcher.Invoke((Action)(() =>
                {
                    Container.GetExportedValue<IPayModule>().SetSelectSchedule(_seatViewModel.ScheduleInfoModel);
                    _ticketIndexView.ContentHost.Content = _seatView;
                    Container.GetExportedValue<IDoubleScreenModule>().SetSeatView(_doubleScreenSeatView);
                }));
                return true;
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
            finally
            {
                _seatViewModel.IsBusy = false;
            }
            return false;
        }

        /// <summary>
        /// Does nothing before the views exist. The schedule list is reloaded even while the seat
        /// map shows. Seat statuses are refreshed only when the seat view is the tab content, which
        /// is read through the host's dispatcher so the check works from any thread.
        /// </summary>
        public void RefleshSchedule()
        {
            if (_scheduleViewModel == null)
            {
                return;
            }
            _scheduleViewModel.ChangeLeftScheduleList(true);
            if (_ticketIndexView.ContentHost.Dispatcher.Invoke(() => _ticketIndexView.ContentHost.Content == _seatView))
            {
                RefleshSeats();
            }
        }

        /// <summary>
        /// Refreshes the map only when the given showing is the one open now. scheduleModel must be
        /// non-null whenever a showing is open, because its ScheduleId is read then.
        /// </summary>
        public void RefleshScheduleSeat(ScheduleModel scheduleModel)
        {
            if (_seatViewModel != null && _seatViewModel.SelectedScheduleModel != null
                && _seatViewModel.SelectedScheduleModel.ScheduleId == scheduleModel.ScheduleId)
            {
                RefleshSeats();
            }
        }

        /// <summary>
        /// Errors are shown, not thrown, so callers carry on after a failed refresh.
        /// </summary>
        private void RefleshSeats()
        {
            try
            {
                _seatViewModel.RefleshSeatStatus();
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        /// <summary>
        /// The mode is stored either way; it goes to the seat view model once that exists, and
        /// straight to the pay module before then.
        /// </summary>
        public void SetSaleTicketMode(SaleTicketMode saleTicketMode)
        {
            _saleTicketMode = saleTicketMode;
            if (_seatViewModel != null)
            {
                _seatViewModel.SetSaleTicketMode(saleTicketMode);
            }
            else
            {
                Container.GetExportedValue<IPayModule>().SetSaleTicketMode(saleTicketMode);
            }
        }

        public void ShowFilmInfoView(string dimensionalLanguages, ScheduleModel scheduleModel)
        {
            if (scheduleModel == null)
            {
                return;
            }
            // Without a loaded schedule list the dialog gets only the given showing. Otherwise it
            // gets the earliest showing of each film, ordered by time. Example: A at 10:00 and
            // 14:00 and B at 12:00 give [A 10:00, B 12:00].
            var schedules = _scheduleViewModel == null || _scheduleViewModel.TotalScheduleList == null
                ? new List<ScheduleModel> { scheduleModel }
                : _scheduleViewModel.TotalScheduleList.GroupBy(x => x.Film.FilmCode)
                    .Select(x => x.OrderBy(y => y.ShowDateTime).First()).OrderBy(x => x.ShowDateTime).ToList();
            // The match is by film, not by showing. In the example, B's 16:00 showing finds B
            // 12:00 at index 1.
            var index = schedules.FindIndex(x => x.Film.FilmCode == scheduleModel.Film.FilmCode);
            // A film missing from the list, for example one with no showing in TotalScheduleList,
            // is put first so the dialog can still open on it.
            if (index < 0)
            {
                schedules.Insert(0, scheduleModel);
                index = 0;
            }
            var viewModel = new FilmInfoViewModel
            {
                ScheduleModels = schedules,
                CurrentIndex = index + 1,
                SelectScheduleModel = scheduleModel
            };
            // Blank text leaves the view model's own DimensionalLanguages value in place.
            if (!string.IsNullOrWhiteSpace(dimensionalLanguages))
            {
                viewModel.DimensionalLanguages = dimensionalLanguages;
            }
            new FilmInfoView { DataContext = viewModel }.ShowStandardDialog();
        }

        /// <summary>
        /// Shows the ticket-and-goods packages of the showing on the map below it in the ticket tab,
        /// or nothing when it has none.
        /// </summary>
        public void ShowTicketGoodPackage()
        {
            // Nothing is shown before a showing has been opened on the map.
            var info = _seatViewModel == null ? null : _seatViewModel.ScheduleInfoModel;
            if (info == null)
            {
                return;
            }
            try
            {
                // The service call runs on the calling thread and only the content change goes to
                // the UI thread. A null or empty result clears the package area.
                var packages = Container.GetExportedValue<IDataService>().GetTicketGoodPackageList(info.ScheduleId, info.ThroughStatus);
                DispatcherHelper.UIDispatcher.Invoke((Action)(() =>
                {
                    _ticketIndexView.PackageHost.Content = packages != null && packages.Count > 0
                        ? Container.GetExportedValue<IGoodModule>().GetTicketGoodPackageView(packages)
                        : null;
                }));
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        #endregion

        #region reserved and booked seats

        public void ReservedToLockSeat(ScheduleModel scheduleModel, List<SeatInfoModel> seats)
        {
            ToLockSeat(scheduleModel, seats, SaleTicketMode.Reserved, LockSeatTypeEnums.Reserved);
        }

        /// <summary>
        /// The card goes to the pay module only when locking succeeded and a card number was given;
        /// with the default empty string it is skipped.
        /// </summary>
        public void BookingToLockSeat(ScheduleModel scheduleModel, List<SeatInfoModel> seats, string cardNo = "")
        {
            if (ToLockSeat(scheduleModel, seats, SaleTicketMode.Booking, LockSeatTypeEnums.Booking)
                && !string.IsNullOrWhiteSpace(cardNo))
            {
                Container.GetExportedValue<IPayModule>().SetBookingCard(cardNo);
            }
        }

        /// <summary>
        /// Shows the ticket tab with the showing's seat map and locks the given seats into the
        /// cart in the given mode.
        /// </summary>
        private bool ToLockSeat(ScheduleModel scheduleModel, List<SeatInfoModel> seats, SaleTicketMode mode, LockSeatTypeEnums lockSeatType)
        {
            // Brings the ticket tab forward on the UI thread. GetTicketIndexView also builds the
            // views on first use, so _seatView exists by the next line.
            DispatcherHelper.UIDispatcher.Invoke((Action)(() =>
            {
                var mainModule = Container.GetExportedValue<IMainModule>();
                mainModule.SetMenuButtonStatus(0);
                mainModule.SetLeftView(GetTicketIndexView());
                _ticketIndexView.ContentHost.Content = _seatView;
            }));
            // Set after GetTicketIndexView, which may have just switched a None mode to Sale, so
            // the requested mode is the one that holds.
            SetSaleTicketMode(mode);
            // Runs synchronously here, unlike GoSeatView, so the map's seats are loaded before the
            // lock below. A failure has already been shown.
            if (!OpenSeatMap(scheduleModel))
            {
                return false;
            }
            try
            {
                // Seats are matched by code against the map's own seat objects, so the objects
                // locked are the ones drawn. Codes not on the map are dropped, and a null list
                // locks an empty list.
                var seatCodes = (seats ?? new List<SeatInfoModel>()).Select(x => x.SeatCode).ToList();
                return _seatViewModel.LockSeats(_seatViewModel.SeatMapInfoModels.Where(x => seatCodes.Contains(x.SeatCode)).ToList(), lockSeatType);
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
            return false;
        }

        #endregion

        #region held seats

        /// <summary>
        /// Null when nothing is held for the showing.
        /// </summary>
        internal ScheduleSeatsModel GetLockRecord(string scheduleId)
        {
            lock (_lockRecords)
            {
                return _lockRecords.FirstOrDefault(x => x.ScheduleModel.ScheduleId == scheduleId);
            }
        }

        /// <summary>
        /// An empty list, never null, when nothing is held.
        /// </summary>
        internal List<string> GetHeldSeatCodes(string scheduleId)
        {
            var record = GetLockRecord(scheduleId);
            return record == null ? new List<string>() : record.SeatInfoModels.Select(x => x.SeatCode).ToList();
        }

        /// <summary>
        /// Records seats locked on a showing under its lock order (one lock order per showing) and
        /// saves the records.
        /// </summary>
        internal ScheduleSeatsModel AddLockRecord(ScheduleInfoModel scheduleInfo, string lockOrderId, string outLockId, List<SeatMapInfoModel> seats)
        {
            lock (_lockRecords)
            {
                var record = _lockRecords.FirstOrDefault(x => x.ScheduleModel.ScheduleId == scheduleInfo.ScheduleId);
                if (record == null)
                {
                    record = new ScheduleSeatsModel { ScheduleModel = scheduleInfo, SeatInfoModels = new List<SeatMapInfoModel>() };
                    _lockRecords.Add(record);
                }
                // A new lock on the same showing replaces the stored lock order and outside lock
                // ids for all of the showing's held seats.
                record.LockOrderId = lockOrderId;
                record.OutLockId = outLockId;
                // Seats already held under the same code are replaced, not duplicated. Example:
                // held A1 and A2, adding A2 and A3 leaves A1, A2 and A3, with A2 now the new
                // object.
                record.SeatInfoModels.RemoveAll(x => seats.Exists(y => y.SeatCode == x.SeatCode));
                record.SeatInfoModels.AddRange(seats);
                SaveLockRecords();
                return record;
            }
        }

        /// <summary>
        /// Releases held seats of a showing on the server, takes them out of the cart and the
        /// records, and frees them on the map.
        /// </summary>
        internal void ReleaseSeats(ScheduleInfoModel scheduleInfo, List<SeatMapInfoModel> seats)
        {
            // Returns without calling the server when nothing is held for the showing or no seats
            // are given.
            var record = GetLockRecord(scheduleInfo.ScheduleId);
            if (record == null || seats.Count == 0)
            {
                return;
            }
            var seatCodes = seats.Select(x => x.SeatCode).ToList();
            // The server goes first: if it throws, the cart, the records and the map keep the
            // seats, and the exception reaches the caller, which for ReleaseRecord means a dialog.
            Container.GetExportedValue<IDataService>().ReleaseSeats(record.LockOrderId, record.OutLockId, scheduleInfo.ScheduleId,
                scheduleInfo.ThroughStatus, scheduleInfo.ScheduleKey, seatCodes);
            Container.GetExportedValue<IPayModule>().RemoveTicket(scheduleInfo.ScheduleId, seats.Select(x => x.ToSeatInfoModel()).ToList());
            lock (_lockRecords)
            {
                record.SeatInfoModels.RemoveAll(x => seatCodes.Contains(x.SeatCode));
                // An emptied record is dropped, so the next lock on this showing starts a new
                // record with new lock ids.
                if (record.SeatInfoModels.Count == 0)
                {
                    _lockRecords.Remove(record);
                }
                SaveLockRecords();
            }
            // Done outside the lock; it only touches seats on the map that is open now.
            FreeOnMap(scheduleInfo.ScheduleId, seatCodes);
        }

        public void ReleaseScheduleSeats(string scheduleId)
        {
            var record = GetLockRecord(scheduleId);
            if (record != null)
            {
                ReleaseRecord(record);
            }
        }

        public void ReleaseAllScheduleSeats()
        {
            List<ScheduleSeatsModel> records;
            lock (_lockRecords)
            {
                records = _lockRecords.ToList();
            }
            // Works on a copy because ReleaseSeats removes records from the list. ReleaseRecord
            // catches each failure, so one showing's failure does not stop the rest.
            records.ForEach(ReleaseRecord);
        }

        private void ReleaseRecord(ScheduleSeatsModel record)
        {
            try
            {
                // A copy, so the seat list handed to ReleaseSeats stays whole while the record's
                // own list is emptied.
                ReleaseSeats(record.ScheduleModel, record.SeatInfoModels.ToList());
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        /// <summary>
        /// Releases the locks that the saved file holds from an earlier run, then empties it.
        /// </summary>
        public void ReleaseScheduleSeatsByXml()
        {
            // Reads the file written by SaveLockRecords, where ThroughFlag is Y or N. Each record
            // is released on its own, and a failure is only logged.
            var records = ConfigHelper.LoadFromFile<List<ScheduleLockSeatsModelTemp>>(LockSeatsFile);
            foreach (var record in records)
            {
                try
                {
                    Container.GetExportedValue<IDataService>().ReleaseSeats(record.LockOrderId, record.OutLockId, record.ScheduleId,
                        record.ThroughFlag == "Y", record.ScheduleKey, record.SeatCodes);
                }
                catch (Exception ex)
                {
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
            }
            // Rewrites the file from the in-memory records, which hold only locks taken in this
            // run, so old entries are dropped whether or not their release succeeded.
            lock (_lockRecords)
            {
                SaveLockRecords();
            }
        }

        public void DeleteLockScheduleSeats(string scheduleId, string outLockId)
        {
            lock (_lockRecords)
            {
                // Both ids must match, so a record whose outside lock id was replaced by a newer
                // lock is kept.
                _lockRecords.RemoveAll(x => x.ScheduleModel.ScheduleId == scheduleId && x.OutLockId == outLockId);
                SaveLockRecords();
            }
        }

        /// <summary>
        /// Forgets the held seats without releasing them on the server (they were sold, reserved or
        /// booked).
        /// </summary>
        public void ClearSeatData()
        {
            lock (_lockRecords)
            {
                _lockRecords.Clear();
                SaveLockRecords();
            }
        }

        /// <summary>
        /// Only seats shown as Selected go back to Normal, and only when the map shows this
        /// showing. Other statuses are left as they are.
        /// </summary>
        private void FreeOnMap(string scheduleId, List<string> seatCodes)
        {
            if (_seatViewModel != null && _seatViewModel.ScheduleInfoModel != null && _seatViewModel.SeatMapInfoModels != null
                && _seatViewModel.ScheduleInfoModel.ScheduleId == scheduleId)
            {
                _seatViewModel.SeatMapInfoModels.Where(x => seatCodes.Contains(x.SeatCode) && x.SeatStatus == SeatStatus.Selected)
                    .ToList().ForEach(x => x.SeatStatus = SeatStatus.Normal);
            }
        }

        /// <summary>
        /// Writes the held locks to the file; the caller holds the lock on the records.
        /// </summary>
        private void SaveLockRecords()
        {
            // Rewrites the whole file from the current records. LockTime gets the save time for
            // every record, not the time each lock was taken.
            ConfigHelper.SaveToFile(LockSeatsFile, _lockRecords.Select(x => new ScheduleLockSeatsModelTemp
            {
                LockTime = DateTime.Now,
                LockOrderId = x.LockOrderId,
                OutLockId = x.OutLockId,
                CinemaLinkId = x.ScheduleModel.CinemaLinkId,
                ScheduleId = x.ScheduleModel.ScheduleId,
                ThroughFlag = x.ScheduleModel.ThroughStatus ? "Y" : "N",
                ScheduleKey = x.ScheduleModel.ScheduleKey,
                SeatCodes = x.SeatInfoModels.Select(y => y.SeatCode).ToList()
            }).ToList());
        }

        #endregion

        #region ticket services views

        public object GetPickTicketView(bool isFromTicketView, string takeNo)
        {
            var viewModel = new PickTicketViewModel { IsFromTicketView = isFromTicketView, TakeNo = takeNo };
            var view = new PickTicketView { DataContext = viewModel };
            if (!string.IsNullOrWhiteSpace(takeNo))
            {
                // With a take number the query runs at once, so the view opens showing its result.
                viewModel.QueryCommand.Execute(null);
            }
            return view;
        }

        /// <summary>
        /// The refund screen. A ticket number comes only from a sold seat's dialog, so with one the
        /// screen is marked as opened from the seat map and queries that ticket at once.
        /// </summary>
        public object GetRefundTicketView(string ticketNo)
        {
            var viewModel = new RefundTicketViewModel { TicketNo = ticketNo, IsFromTicketView = !string.IsNullOrWhiteSpace(ticketNo) };
            var view = new RefundTicketView { DataContext = viewModel };
            if (!string.IsNullOrWhiteSpace(ticketNo))
            {
                viewModel.QueryCommand.Execute(ticketNo);
            }
            return view;
        }

        public object GetRefundTicketApplyView()
        {
            return new RefundTicketApplyManageView { DataContext = new RefundTicketApplyManageViewModel() };
        }

        public object GetVerifyTicketView()
        {
            return new VerifyTicketView { DataContext = new VerifyTicketViewModel() };
        }

        public object GetPastSaleApplyView()
        {
            return new PastSaleApplyView { DataContext = new PastSaleApplyViewModel() };
        }

        public object GetPastSaleApplyManageView()
        {
            return new PastSaleApplyManageView { DataContext = new PastSaleApplyManageViewModel() };
        }

        public object GetQueryReservedSeatView()
        {
            return new QueryReservedSeatView { DataContext = new QueryReservedSeatViewModel() };
        }

        public object GetQueryBookingSeatView()
        {
            return new QueryBookingSeatView { DataContext = new QueryBookingSeatViewModel() };
        }

        #endregion

        /// <summary>
        /// Shows a server refusal as it comes; any other fault is also written to the error log.
        /// </summary>
        private static void ShowException(Exception ex)
        {
            if (ex is ApiException)
            {
                LantatoDialog.ShowApiMessage(ex);
                return;
            }
            LantatoDialog.ShowExceptionMessage(ex);
            Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
        }

        #region IModule

        public string Initialize()
        {
            // No setup happens here; the views are built on first use.
            return "";
        }

        public decimal Priority
        {
            get { return 14; }
        }

        public void Dispose()
        {
            // Only the schedule view model is cleaned up.
            if (_scheduleViewModel != null)
            {
                _scheduleViewModel.Cleanup();
            }
        }

        #endregion
    }
}
