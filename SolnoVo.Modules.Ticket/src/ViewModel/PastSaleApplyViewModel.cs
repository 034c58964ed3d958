/*
 * Registers sales for shows that have already ended. Picking a date loads that day's finished,
 * non-block-booked schedules on a background task. They are grouped into one left-hand entry per
 * film, and the first entry is selected automatically. Picking a film fills the right-hand list
 * with that film's shows. Picking a show clears the entered ticket type, count and amount, then
 * loads that show's ticket types. Confirm validates the entry, shows a confirmation dialog and
 * submits through the data service; because these steps are chained through property setters, the
 * order in which properties are assigned matters.
 */
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Modules.Ticket.Model;
using SolnoVo.Modules.Ticket.View;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using ResourceHelper = SolnoVo.Infrastructure.Helper.ResourceHelper;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    public class PastSaleApplyViewModel : LantatoViewModelBase
    {

        /// <summary>
        /// Setting the start date here also triggers the first schedule load, because the
        /// SelectedScheduleDate setter calls GetScheduleList whenever the value differs from the
        /// default DateTime.
        /// </summary>
        public PastSaleApplyViewModel()
        {
            InitData();
        }

        /// <summary>
        /// Before 06:00 the current day is treated as still being yesterday. For example, at 03:00
        /// both the latest selectable date and the selected date become the previous calendar day,
        /// while from 06:00 on they are today. DisplayDateEnd is set before SelectedScheduleDate,
        /// so the upper bound is already in place when the date change starts loading schedules.
        /// </summary>
        private void InitData()
        {
            // False only at exactly midnight, when Now equals Today; that instant falls through to
            // today's date.
            if (DateTime.Now>DateTime.Today)
            {
                if (DateTime.Now < DateTime.Today.AddHours(6))
                {
                    DisplayDateEnd = DateTime.Today.AddDays(-1);
                    SelectedScheduleDate = DateTime.Today.AddDays(-1);
                    return;
                }
            }
            DisplayDateEnd = DateTime.Today;
            SelectedScheduleDate = DateTime.Today;
        }


        #region Command

        /// <summary>
        /// Each read of a command property builds a new RelayCommand instance.
        /// </summary>
        public ICommand BackCommand
        {
            get
            {
                return new RelayCommand(OnBackCommand);
            }
        }

        public ICommand ConfirmCommand
        {
            get
            {
                // Confirm is enabled only while OnCanConfirmCommand holds, which also keeps
                // TicketNum above zero for the average-price division in OnConfirmCommand.
                return new RelayCommand(OnConfirmCommand, OnCanConfirmCommand);
            }
        }

        public ICommand PreviousDateCommand
        {
            get
            {
                // Stepping back has no lower bound, and each step reloads schedules through the
                // SelectedScheduleDate setter.
                return new RelayCommand(() => { SelectedScheduleDate = SelectedScheduleDate.AddDays(-1); });
            }
        }

        public ICommand NextDateCommand
        {
            get
            {
                // Stepping forward is disabled once the selected date reaches DisplayDateEnd, so
                // the date cannot pass yesterday before 06:00 or today afterwards.
                return new RelayCommand(() => { SelectedScheduleDate = SelectedScheduleDate.AddDays(1); }, () =>
                {
                    if (SelectedScheduleDate >= DisplayDateEnd)
                    {
                        return false;
                    }
                    return true;
                });
            }
        }

        #endregion

        #region Property

        private DateTime _displayDateEnd;
        /// <summary>
        /// Latest date the user may select; it is assigned only in InitData.
        /// </summary>
        public DateTime DisplayDateEnd
        {
            get { return _displayDateEnd; }
            set
            {
                if (_displayDateEnd != value)
                {
                    _displayDateEnd = value;
                    RaisePropertyChanged(() => DisplayDateEnd);
                }
            }
        }

        private int _ticketNum;
        public int TicketNum
        {
            get { return _ticketNum; }
            set
            {
                if (_ticketNum != value)
                {
                    _ticketNum = value;
                    RaisePropertyChanged(() => TicketNum);
                }
            }
        }

        private decimal _totalAmount;
        public decimal TotalAmount
        {
            get { return _totalAmount; }
            set
            {
                if (_totalAmount != value)
                {
                    _totalAmount = value;
                    RaisePropertyChanged(() => TotalAmount);
                }
            }
        }

        private DateTime _selectedScheduleDate;
        /// <summary>
        /// Each change reloads the schedule list for the new date, which in turn replaces the film
        /// list and its selection.
        /// </summary>
        public DateTime SelectedScheduleDate
        {
            get { return _selectedScheduleDate; }
            set
            {
                if (_selectedScheduleDate != value)
                {
                    _selectedScheduleDate = value;
                    RaisePropertyChanged(() => SelectedScheduleDate);
                    GetScheduleList(_selectedScheduleDate);
                }
            }
        }

        private List<LeftScheduleModel> _leftFilmScheduleModelList;
        public List<LeftScheduleModel> LeftFilmScheduleModelList
        {
            get { return _leftFilmScheduleModelList; }
            set
            {
                if (_leftFilmScheduleModelList != value)
                {
                    _leftFilmScheduleModelList = value;
                    RaisePropertyChanged(() => LeftFilmScheduleModelList);
                }
            }
        }

        private LeftScheduleModel _selectedFilmSchedule;
        /// <summary>
        /// Changing the film rebuilds RightFilmScheduleModelList from TotalScheduleList, matching
        /// shows to the left entry only by FilmCode.
        /// </summary>
        public LeftScheduleModel SelectedFilmSchedule
        {
            get { return _selectedFilmSchedule; }
            set
            {
                if (_selectedFilmSchedule != value)
                {
                    _selectedFilmSchedule = value;
                    RaisePropertyChanged(() => SelectedFilmSchedule);
                    //实现关联
                    ChangeRightScheduleList();
                }
            }
        }

        /// <summary>
        /// 右边场次列表
        /// </summary>
        private List<ScheduleModel> _rightFilmScheduleModelList;
        public List<ScheduleModel> RightFilmScheduleModelList
        {
            get { return _rightFilmScheduleModelList; }
            set
            {
                if (_rightFilmScheduleModelList != value)
                {
                    _rightFilmScheduleModelList = value;
                    RaisePropertyChanged(() => RightFilmScheduleModelList);
                }
            }
        }

        private ScheduleModel _selectedScheduleModel;
        /// <summary>
        /// Selecting a different show resets ticket type, count and amount, then loads that show's
        /// ticket types in the background; a null selection only clears the entered data.
        /// </summary>
        public ScheduleModel SelectedScheduleModel
        {
            get { return _selectedScheduleModel; }
            set
            {
                if (_selectedScheduleModel != value)
                {
                    _selectedScheduleModel = value;
                    RaisePropertyChanged(() => SelectedScheduleModel);

                    //切换选中的场次之后要重置用户选择的票种和数量 
                    ClearData();

                    GetTicketTypePrices(_selectedScheduleModel);
                }
            }
        }


        private List<KeyValueModel> _ticketTypeList;
        /// <summary>
        /// Ticket types for the selected show, with Key holding the ticket type id and Value its
        /// name; both are passed to PastSale on confirm.
        /// </summary>
        public List<KeyValueModel> TicketTypeList
        {
            get { return _ticketTypeList; }
            set
            {
                if (_ticketTypeList != value)
                {
                    _ticketTypeList = value;
                    RaisePropertyChanged(() => TicketTypeList);
                }
            }
        }

        private KeyValueModel _selectedTicketType;
        public KeyValueModel SelectedTicketType
        {
            get { return _selectedTicketType; }
            set
            {
                if (_selectedTicketType != value)
                {
                    _selectedTicketType = value;
                    RaisePropertyChanged(() => SelectedTicketType);
                }
            }
        }

        /// <summary>
        /// Filtered schedules of the selected date (finished and not block-booked). It raises no
        /// change notification and is read by ChangeRightScheduleList, so it must be assigned
        /// before SelectedFilmSchedule.
        /// </summary>
        public List<ScheduleModel> TotalScheduleList { get; set; }

        #endregion

        #region Private Method

        private bool OnCanConfirmCommand()
        {
            return TicketNum > 0 && TotalAmount > 0 && SelectedTicketType != null && SelectedScheduleModel != null;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: average price against the show's
        /// LeastPrice, then ticket count against free seats, then the seven-day window.
        /// </summary>
        private void OnConfirmCommand()
        {
            // Average price is TotalAmount divided by TicketNum; for example, 90 over 3 tickets
            // gives 30, which is rejected when LeastPrice is 35.
            if (TotalAmount / TicketNum < SelectedScheduleModel.LeastPrice)
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("平均票价小于最低票价"), "");
            }
            else
            {
                // Free seats are hall capacity minus seats already sold, e.g. 120 - 100 = 20, so a
                // request for 25 tickets is rejected and 20 is shown in the message.
                var surplusSeats = SelectedScheduleModel.HallSeatCount - SelectedScheduleModel.SaleCount;
                if (TicketNum > surplusSeats)
                {
                    LantatoDialog.ShowMessage(string.Format(ResourceHelper.ToResourceString("票数大于当前场次的空位数"), surplusSeats), "");
                }
                else
                {
                    // A show whose end is more than seven days in the past needs an explicit
                    // Submit in a Yes/No prompt; any other answer returns without submitting.
                    if (SelectedScheduleModel.EndDateTime.AddDays(7) < DateTime.Now)
                    {
                        MessageBoxResult res = LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("场次结束超过7个自然日需要提交电影局审批通过后才能补登确定提交"), "", MessageBoxButton.YesNo, new string[] { ResourceHelper.ToResourceString("提交"), ResourceHelper.ToResourceString("取消") });
                        if (res != MessageBoxResult.Yes)
                        {
                            return;
                        }
                    }

                    // The confirmation dialog is given the entered values; its Result is read
                    // after ShowStandardDialog returns, and nothing is submitted unless it is
                    // true.
                    PastSaleApplyConfirmView view = new PastSaleApplyConfirmView();
                    PastSaleApplyConfirmViewModel viewModel = new PastSaleApplyConfirmViewModel()
                    {
                        TicketNum = TicketNum,
                        TotalAmount = TotalAmount,
                        SelectedTicketType = SelectedTicketType,
                        SelectedScheduleModel = SelectedScheduleModel
                    };
                    view.DataContext = viewModel;
                    view.ShowStandardDialog();

                    bool result;

                    if (viewModel.Result)
                    {
                        try
                        {
                            // Sends the show time, a fresh request id (a GUID as 32 hex digits
                            // without hyphens), the schedule identifiers and through status, the
                            // ticket type id and name, the count and the amount. The call runs
                            // synchronously inside the command handler, not on a background task.
                            result = Container.GetExportedValue<IDataService>().PastSale(SelectedScheduleModel.ShowDateTime, Guid.NewGuid().ToString("N"), SelectedScheduleModel.ScheduleId, SelectedScheduleModel.ScheduleKey, SelectedScheduleModel.ThroughStatus, SelectedTicketType.Key, SelectedTicketType.Value, TicketNum, TotalAmount);

                            //补登完成之后要重置用户选择的票种和数量
                            ClearData();

                            // A false result shows the completed message and a true result the
                            // application-submitted message. Entered data has already been cleared
                            // in both cases, but it is kept when the call throws.
                            if (!result)
                            {
                                LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("补登成功"));
                            }
                            else
                            {
                                LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("补登申请成功"));
                            }
                        }
                        catch (ApiException ex)
                        {
                            // API errors are only shown to the user; the general catch below also
                            // writes a system error log.
                            LantatoDialog.ShowApiMessage(ex);
                        }
                        catch (Exception ex)
                        {
                            LantatoDialog.ShowExceptionMessage(ex);
                            Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                        }
                    }
                }
            }
        }

        private void OnBackCommand()
        {
            Container.GetExportedValue<IMainModule>().GoBackView();
        }

        #endregion


        /// <summary>
        /// 获取某影片的某场次可售票种
        /// </summary>
        /// <param name="scheduleModel"></param>
        private void GetTicketTypePrices(ScheduleModel scheduleModel)
        {
            if (scheduleModel == null)
            {
                return;
            }

            // IsBusy is cleared in the finally block of the background task, so it resets even
            // when the request fails.
            IsBusy = true;

            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Cleared first so types from the previously selected show are not offered
                    // while loading. The list stays null if the service returns no model or no
                    // price list.
                    TicketTypeList = null;
                    var model = Container.GetExportedValueOrDefault<IDataService>().GetScheduleInfo(scheduleModel.ScheduleId, scheduleModel.ThroughStatus);
                    if (model != null)
                    {
                        if (model.TicketTypePrices != null)
                            TicketTypeList = model.TicketTypePrices.Select(x => new KeyValueModel() { Key = x.TicketTypeId, Value = x.TicketTypeName }).ToList();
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
            });
        }

        public void GetScheduleList(DateTime dateTime)
        {
            // Runs on a background task, and every list and selection property is assigned from
            // that task, which starts the film-then-show cascade.
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Only schedules that have ended by the moment of the request are kept, then
                    // block-booked ones are removed.
                    TotalScheduleList = Container.GetExportedValue<IDataService>().GetSchedules(dateTime).Where(x => x.EndDateTime < DateTime.Now).ToList();
                    TotalScheduleList = TotalScheduleList.Where(x => x.BlockBookingFlag == false).ToList();
                    List<LeftScheduleModel> leftScheduleModels = new List<LeftScheduleModel>();
                    // One left entry per film code is built from that film's earliest show. For
                    // example, shows at 10:00, 14:00 and 19:00 of one film give a single entry
                    // with ShowDateTime 10:00 and that show's hall.
                    TotalScheduleList.GroupBy(x => x.Film.FilmCode).ToList().ForEach(x =>
                    {
                        var schedule = x.OrderBy(y => y.ShowDateTime).First();
                        leftScheduleModels.Add(new LeftScheduleModel()
                        {
                            FilmName = schedule.Film.Name,
                            FilmShortName = schedule.Film.ShortName,
                            FilmCode = schedule.Film.FilmCode,
                            Language = schedule.Film.Language,
                            Dimensional = schedule.Film.Dimensional,
                            ShowDateTime = schedule.ShowDateTime,
                            HallCode = schedule.HallCode,
                            HallName = schedule.HallName
                        });
                    });
                    // The list is set before the selection. On a day with no eligible shows
                    // FirstOrDefault gives null, and when the selection changes to null
                    // ChangeRightScheduleList sets the right list to null.
                    LeftFilmScheduleModelList = leftScheduleModels;
                    SelectedFilmSchedule = LeftFilmScheduleModelList.FirstOrDefault();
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
            });
        }

        /// <summary>
        /// Shows of the selected film sorted by start time; when either the film selection or
        /// TotalScheduleList is null the right list becomes null.
        /// </summary>
        public void ChangeRightScheduleList()
        {
            try
            {
                if (SelectedFilmSchedule != null && TotalScheduleList != null)
                {
                    RightFilmScheduleModelList = TotalScheduleList.Where(x => x.Film.FilmCode == SelectedFilmSchedule.FilmCode)
                                                                  .OrderBy(x => x.ShowDateTime).ToList();
                }
                else
                {
                    RightFilmScheduleModelList = null;
                }
            }
            catch (Exception ex)
            {
                LantatoDialog.ShowExceptionMessage(ex);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
            }
        }

        /// <summary>
        /// Resetting these disables Confirm through OnCanConfirmCommand until a type, count and
        /// amount are entered again.
        /// </summary>
        public void ClearData()
        {
            SelectedTicketType = null;
            TicketNum = 0;
            TotalAmount = 0;
        }
    }
}
