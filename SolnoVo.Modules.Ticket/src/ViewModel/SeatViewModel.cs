/*
 * Builds the seat map of one showing and acts on clicks on it. ChangeSelectedScheduleModel merges
 * four server reads into a new SeatMapInfoModel list: layout seats per section, area type with
 * price and service fee, sold status, and last the seats this till already holds, which become
 * Selected. A click runs on a worker task guarded by IsBusy and branches on seat status: free
 * seats are locked with their partners through LockSeats, selected ones are released through
 * TicketModule, and reserved, booked or sold ones open a dialog on the UI thread. TicketModule
 * must be assigned before loading, locking or clicking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.LantatoViewModel;
using SolnoVo.Modules.Ticket.Model;
using SolnoVo.Modules.Ticket.View;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    /// <summary>
    /// The seat map of one showing: loads the hall layout, the areas and the seat status through
    /// IDataService, locks free seats into the cart and releases them, and opens the dialogs of
    /// reserved, booked and sold seats.
    /// </summary>
    public class SeatViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Backing field of SeatMapInfoModels; it stays null until the first load, and GetSeatGroup
        /// and SeatsOf read it without a null check.
        /// </summary>
        private List<SeatMapInfoModel> _seatMapInfoModels;
        private ScheduleInfoModel _scheduleInfoModel;

        /// <summary>
        /// The legend model is created once; each load only replaces its AreaInfoList.
        /// </summary>
        public SeatViewModel()
        {
            SeatLegendViewModel = new SeatLegendViewModel();
        }

        /// <summary>
        /// Set by the owner before use; loading, locking, releasing and the Back command all
        /// dereference it without a null check.
        /// </summary>
        public TicketModule TicketModule { get; set; }

        public SeatLegendViewModel SeatLegendViewModel { get; private set; }

        /// <summary>The showing as it was handed in (it may hold only its id and through flag).</summary>
        public ScheduleModel SelectedScheduleModel { get; private set; }

        public ScheduleInfoModel ScheduleInfoModel
        {
            get { return _scheduleInfoModel; }
            // The change event fires only when a different reference is assigned.
            set
            {
                if (_scheduleInfoModel != value)
                {
                    _scheduleInfoModel = value;
                    RaisePropertyChanged(() => ScheduleInfoModel);
                }
            }
        }

        public List<SeatMapInfoModel> SeatMapInfoModels
        {
            get { return _seatMapInfoModels; }
            // The change event fires only for a different list; ChangeSelectedScheduleModel always
            // builds a new one, so every reload notifies, while status changes on items of the
            // current list do not pass through here.
            set
            {
                if (_seatMapInfoModels != value)
                {
                    _seatMapInfoModels = value;
                    RaisePropertyChanged(() => SeatMapInfoModels);
                }
            }
        }

        public ICommand SeatClickCommand
        {
            // A new command object on each read; the click's parameter is the seat that was
            // clicked.
            get { return new RelayCommand<SeatMapInfoModel>(OnSeatClickCommand); }
        }

        public ICommand BackCommand
        {
            get { return new RelayCommand(() => TicketModule.GoScheduleView()); }
        }

        public void SetSaleTicketMode(SaleTicketMode saleTicketMode)
        {
            // The seat dialogs and the booking query set the mode from worker threads; the cart
            // clears its bound goods list when the mode changes, so it is told on the UI thread.
            DispatcherHelper.UIDispatcher.Invoke((Action)(() => Container.GetExportedValue<IPayModule>().SetSaleTicketMode(saleTicketMode)));
        }

        /// <summary>
        /// Loads the seat map of a showing: layout, areas with their prices, sold status, and the
        /// seats this till holds, which show as selected. Runs on the calling thread.
        /// </summary>
        public void ChangeSelectedScheduleModel(ScheduleModel scheduleModel)
        {
            var dataService = Container.GetExportedValue<IDataService>();
            // The server's schedule info drives every later read: its HallCode selects the layout,
            // and its ScheduleId, ScheduleKey and ThroughStatus are used instead of the values on
            // the passed model.
            var info = dataService.GetScheduleInfo(scheduleModel.ScheduleId, scheduleModel.ThroughStatus);
            var seats = new List<SeatMapInfoModel>();
            // A null section list or a section with null Seats adds nothing, so an unknown hall
            // yields an empty map rather than an error.
            var sections = dataService.GetSeatSections(info.HallCode) ?? new List<SectionModel>();
            sections.ForEach(section => (section.Seats ?? new List<SeatModel>()).ForEach(seat =>
            {
                // SeatTypeCode is parsed by enum member name, case-sensitively; "DL" gives DL,
                // while null or an unmatched code falls back to N.
                SeatTypes seatType;
                seats.Add(new SeatMapInfoModel
                {
                    SectionCode = section.SectionCode,
                    SectionName = section.SectionName,
                    SeatCode = seat.SeatCode,
                    ColName = seat.ColName,
                    RowName = seat.RowName,
                    RowNum = seat.RowNum,
                    ColNum = seat.ColNum,
                    TopPx = seat.TopPx,
                    LeftPx = seat.LeftPx,
                    SeatType = Enum.TryParse(seat.SeatTypeCode, out seatType) ? seatType : SeatTypes.N,
                    Damaged = seat.Damaged,
                    SeatStatus = seat.Damaged ? SeatStatus.Damaged : SeatStatus.Normal
                });
            }));

            // Areas are collected across all sections and merged by AreaTypeId, so the first
            // occurrence fixes name, colour, price and fee; a type missing from AreaPrices or
            // ServiceFees gets 0.
            var areas = new List<AreaInfoModel>();
            (dataService.GetSectionAreaList(info.ScheduleId) ?? new List<SectionAreaModel>()).ForEach(sectionArea =>
                (sectionArea.AreaDetails ?? new List<AreaDetailModel>()).ForEach(area =>
                {
                    var areaPrice = info.AreaPrices == null ? null : info.AreaPrices.FirstOrDefault(x => x.AreaTypeId == area.AreaTypeId);
                    var serviceFee = info.ServiceFees == null ? null : info.ServiceFees.FirstOrDefault(x => x.AreaTypeId == area.AreaTypeId);
                    var areaInfo = areas.FirstOrDefault(x => x.AreaTypeId == area.AreaTypeId);
                    if (areaInfo == null)
                    {
                        areaInfo = new AreaInfoModel
                        {
                            AreaTypeId = area.AreaTypeId,
                            AreaTypeName = area.AreaTypeName,
                            AreaTypeColor = area.AreaTypeColor,
                            AreaPrice = areaPrice == null ? 0 : areaPrice.AreaPrice,
                            AreaServiceFee = serviceFee == null ? 0 : serviceFee.AreaServiceFee
                        };
                        areas.Add(areaInfo);
                    }
                    (area.Seats ?? new List<SeatModel>()).ForEach(areaSeat =>
                    {
                        // The same seat code can occur in several sections, so a seat in the
                        // area's own section is preferred; failing that, the first seat with the
                        // code in any section is taken.
                        var seat = seats.FirstOrDefault(x => x.SeatCode == areaSeat.SeatCode && x.SectionCode == sectionArea.SectionCode)
                                   ?? seats.FirstOrDefault(x => x.SeatCode == areaSeat.SeatCode);
                        // Area seats with no map seat are skipped; a seat listed under two areas
                        // keeps the later one.
                        if (seat != null)
                        {
                            seat.AreaTypeId = areaInfo.AreaTypeId;
                            seat.AreaTypeName = areaInfo.AreaTypeName;
                            seat.AreaTypeColor = areaInfo.AreaTypeColor;
                            seat.AreaPrice = areaInfo.AreaPrice;
                            seat.AreaServiceFee = areaInfo.AreaServiceFee;
                        }
                    });
                }));

            (dataService.GetSoldSeatStatusList(info.ScheduleId, info.ScheduleKey, info.ThroughStatus) ?? new List<SoldSeatStatusModel>()).ForEach(status =>
            {
                // Sold status is matched by seat code alone, taking the first seat with that code
                // in list order; damaged seats keep Damaged whatever the server reports.
                var seat = seats.FirstOrDefault(x => x.SeatCode == status.SeatCode);
                if (seat != null && !seat.Damaged)
                {
                    seat.SeatStatus = status.SeatStatus;
                }
            });

            // Applied after the sold status, so a seat this till holds shows as Selected even if
            // the server marks it sold or locked.
            var heldSeatCodes = TicketModule.GetHeldSeatCodes(info.ScheduleId);
            seats.Where(x => heldSeatCodes.Contains(x.SeatCode)).ToList().ForEach(x => x.SeatStatus = SeatStatus.Selected);

            // The map properties are assigned only after the list is complete, and
            // SelectedScheduleModel is kept so RefleshSeatStatus can repeat the load.
            SelectedScheduleModel = scheduleModel;
            ScheduleInfoModel = info;
            SeatLegendViewModel.AreaInfoList = areas;
            SeatMapInfoModels = seats;
        }

        /// <summary>
        /// Re-reads the sold status of the showing on the map and redraws the seats that changed.
        /// </summary>
        public void RefleshSeatStatus()
        {
            // Before the first load this does nothing; otherwise the whole seat list is rebuilt
            // from the server with the original schedule model.
            if (SelectedScheduleModel != null)
            {
                ChangeSelectedScheduleModel(SelectedScheduleModel);
            }
        }

        /// <summary>
        /// Locks the seats through the data service call of the lock type, records the lock and
        /// puts the seats into the cart with the showing's first ticket type. False when the server
        /// locked nothing.
        /// </summary>
        public bool LockSeats(List<SeatMapInfoModel> seatMapInfoModels, LockSeatTypeEnums lockSeatType)
        {
            // Null lists and null entries are dropped before anything is sent.
            var seats = (seatMapInfoModels ?? new List<SeatMapInfoModel>()).Where(x => x != null).ToList();
            var info = ScheduleInfoModel;
            // Without seats or a loaded showing, false is returned and no server call is made.
            if (seats.Count == 0 || info == null)
            {
                return false;
            }

            // An existing lock record of the showing supplies both ids, so later locks join the
            // same lock order; otherwise no order id is sent and a new GUID in "N" format (32 hex
            // digits) becomes OutLockId.
            var record = TicketModule.GetLockRecord(info.ScheduleId);
            var lockOrderId = record == null ? null : record.LockOrderId;
            var outLockId = record == null ? Guid.NewGuid().ToString("N") : record.OutLockId;
            var seatCodes = seats.Select(x => x.SeatCode).ToList();
            var dataService = Container.GetExportedValue<IDataService>();
            LockSeatsModel lockSeatsModel;
            // Reserved and Booking each have their own service call; every other lock type, Sale
            // included, uses LockSeats.
            switch (lockSeatType)
            {
                case LockSeatTypeEnums.Reserved:
                    lockSeatsModel = dataService.LockReserveSeats(lockOrderId, outLockId, info.ScheduleId, info.ThroughStatus, info.ScheduleKey, seatCodes);
                    break;
                case LockSeatTypeEnums.Booking:
                    lockSeatsModel = dataService.LockBookingSeats(lockOrderId, outLockId, info.ScheduleId, info.ThroughStatus, info.ScheduleKey, seatCodes);
                    break;
                default:
                    lockSeatsModel = dataService.LockSeats(lockOrderId, outLockId, info.ScheduleId, info.ThroughStatus, info.ScheduleKey, seatCodes);
                    break;
            }
            // A null reply leaves no lock record, no status change and nothing in the cart.
            if (lockSeatsModel == null)
            {
                return false;
            }

            // The seats of the map stand for the seats locked; seats the server did not lock stay
            // as they were.
            if (lockSeatsModel.Seats != null && lockSeatsModel.Seats.Count > 0)
            {
                // A null or empty Seats list in the reply counts as all seats locked; if three
                // codes were sent and two came back, only those two are recorded, marked and
                // carted.
                seats = seats.Where(x => lockSeatsModel.Seats.Contains(x.SeatCode)).ToList();
            }
            // Non-blank ids from the reply replace the ones sent; the returned record supplies the
            // order id passed to the cart.
            record = TicketModule.AddLockRecord(info,
                string.IsNullOrWhiteSpace(lockSeatsModel.LockOrderId) ? lockOrderId : lockSeatsModel.LockOrderId,
                string.IsNullOrWhiteSpace(lockSeatsModel.OutLockId) ? outLockId : lockSeatsModel.OutLockId,
                seats);
            seats.ForEach(x => x.SeatStatus = SeatStatus.Selected);

            // The cart gets every ticket type price of the showing and preselects the first, which
            // is null when the list is empty.
            var ticketTypePrices = info.TicketTypePrices ?? new List<TicketTypePriceModel>();
            Container.GetExportedValue<IPayModule>().AddTicket(info, seats.Select(x => x.ToSeatInfoModel()).ToList(),
                ticketTypePrices, ticketTypePrices.FirstOrDefault(), record.LockOrderId);
            return true;
        }

        /// <summary>
        /// The seat with its couple or three-seat partners in the same row and section: a couple
        /// seat pairs DL at column n with DR at n+1, a three-seat block runs TL, TM, TR.
        /// </summary>
        public List<SeatMapInfoModel> GetSeatGroup(SeatMapInfoModel seat)
        {
            // Offsets are column distances from the clicked seat; a TM seat at column 7 looks for
            // columns 6 and 8. Partners are found by column, row and section only, not by their
            // own seat type, and any other type gives a group of just the seat.
            int[] offsets;
            switch (seat.SeatType)
            {
                case SeatTypes.DL: offsets = new[] { 1 }; break;
                case SeatTypes.DR: offsets = new[] { -1 }; break;
                case SeatTypes.TL: offsets = new[] { 1, 2 }; break;
                case SeatTypes.TM: offsets = new[] { -1, 1 }; break;
                case SeatTypes.TR: offsets = new[] { -2, -1 }; break;
                default: offsets = new int[0]; break;
            }
            // The clicked seat is always first in the group, even if no partner is found.
            var group = new List<SeatMapInfoModel> { seat };
            group.AddRange(SeatMapInfoModels.Where(x => x.RowNum == seat.RowNum && x.SectionCode == seat.SectionCode
                                                        && offsets.Contains(x.ColNum - seat.ColNum)));
            return group;
        }

        private void OnSeatClickCommand(SeatMapInfoModel seat)
        {
            // A click while busy, on nothing, or before a showing is loaded is ignored.
            if (seat == null || IsBusy || ScheduleInfoModel == null)
            {
                return;
            }
            // The showing is captured now, so a reload while the task runs does not change which
            // showing the action uses.
            var info = ScheduleInfoModel;
            // Set on the calling thread before the task starts, so a second click arriving
            // meanwhile is rejected by the check above.
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var dataService = Container.GetExportedValue<IDataService>();
                    switch (seat.SeatStatus)
                    {
                        case SeatStatus.Normal:
                            var group = GetSeatGroup(seat);
                            // A group is locked only if every member is free; a couple seat whose
                            // partner is sold does nothing, and no message is shown.
                            if (group.All(x => x.SeatStatus == SeatStatus.Normal))
                            {
                                // The false result of a refused lock is not reported.
                                LockSeats(group, LockSeatTypeEnums.Sale);
                            }
                            break;
                        case SeatStatus.Selected:
                            // Only members still Selected are released, so clicking one half of a
                            // couple frees both halves if both are held.
                            TicketModule.ReleaseSeats(info, GetSeatGroup(seat).Where(x => x.SeatStatus == SeatStatus.Selected).ToList());
                            break;
                        case SeatStatus.Reserved:
                            // No dialog opens when the server finds no reservation for the seat.
                            var reserve = dataService.GetReserveSeat(info.ScheduleId, info.ThroughStatus, seat.SeatCode);
                            if (reserve != null)
                            {
                                ShowDialog<ReservedSeatInfoView>(new ReservedSeatInfoViewModel
                                {
                                    ScheduleInfoModel = info,
                                    ReserveSeatInfoModel = reserve,
                                    SeatMapInfoModel = seat,
                                    SeatMapInfoModels = SeatsOf(reserve.Seats),
                                    SaleStatus = info.SaleStatus,
                                    SeatViewModel = this
                                });
                            }
                            break;
                        case SeatStatus.PosBooking:
                            // Same flow as reserved seats, with the booking lookup and dialog.
                            var booking = dataService.GetBookingSeat(info.ScheduleId, info.ThroughStatus, seat.SeatCode);
                            if (booking != null)
                            {
                                ShowDialog<BookingSeatInfoView>(new BookingSeatInfoViewModel
                                {
                                    ScheduleInfoModel = info,
                                    BookingSeatInfoModel = booking,
                                    SeatMapInfoModel = seat,
                                    SeatMapInfoModels = SeatsOf(booking.Seats),
                                    SaleStatus = info.SaleStatus,
                                    SeatViewModel = this
                                });
                            }
                            break;
                        case SeatStatus.Sold:
                        case SeatStatus.SoldOther:
                        case SeatStatus.SoldOtherChannel:
                        case SeatStatus.OrderOtherChannel:
                            // All four sold statuses open the same order dialog; the ticket row
                            // for the clicked seat may be null if the order does not list it.
                            var order = dataService.GetOrderInfoBySeatInfo(info.ScheduleId, seat.SeatCode, info.ThroughStatus);
                            if (order != null)
                            {
                                var ticket = order.TicketBaseInfoList == null ? null
                                    : order.TicketBaseInfoList.FirstOrDefault(x => x.SeatCode == seat.SeatCode);
                                ShowDialog<SeatOrderInfoView>(new SeatOrderInfoViewModel(order, ticket));
                            }
                            break;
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
                    // Dialogs are shown through a synchronous Invoke, so this runs only after the
                    // UI-thread delegate has returned.
                    IsBusy = false;
                }
            });
        }

        /// <summary>
        /// Maps reservation or booking seats to map seats by code in any section; null input gives
        /// an empty list.
        /// </summary>
        private List<SeatMapInfoModel> SeatsOf(List<SeatInfoModel> seatInfoModels)
        {
            if (seatInfoModels == null)
            {
                return new List<SeatMapInfoModel>();
            }
            return SeatMapInfoModels.Where(x => seatInfoModels.Exists(y => y.SeatCode == x.SeatCode)).ToList();
        }

        private static void ShowDialog<TView>(LantatoViewModelBase viewModel) where TView : LantatoWindow, new()
        {
            // WPF windows must be created on the UI thread; Invoke also blocks the worker until
            // the dialog call returns.
            DispatcherHelper.UIDispatcher.Invoke((Action)(() =>
            {
                var view = new TView { DataContext = viewModel };
                view.ShowStandardDialog();
            }));
        }
    }
}
