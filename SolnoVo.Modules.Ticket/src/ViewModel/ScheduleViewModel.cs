/*
 * Drives a WPF schedule screen that shows one business day's showings as a left-hand summary list
 * and a right-hand detail list, grouped by film, by hall, or by a multi-select of films ordered by
 * time. InitData runs once on a background task: it checks the workstation, picks the business
 * date and the dimensional filter, starts a ten-minute refresh timer and does the first load.
 * ChangeLeftScheduleList fetches or reuses the shared TotalScheduleList, filters it, rebuilds the
 * left list for each active mode and restores a selection. The selection setters call
 * ChangeRightScheduleList, which applies the same filters and fills the matching right list. Each
 * right-list setter also forwards its list to the second-screen module.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Threading.Tasks;
using SolnoVo.Contract;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Modules.Ticket.Model;
using SolnoVo.Modules.Ticket.View;
using System.Timers;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    /// <summary>
    /// Mode flags, selections, filters and the cached TotalScheduleList are shared between the UI
    /// thread and the background tasks started by InitData, ChangeLeftScheduleList and the refresh
    /// timer, so these setters can run off the UI thread.
    /// </summary>
    public class ScheduleViewModel : LantatoViewModelBase
    {
        #region fields
        private List<LeftScheduleModel> _leftFilmScheduleModelList;
        private List<LeftScheduleModel> _leftHallScheduleModelList;
        private List<LeftScheduleModel> _leftTimeScheduleModelList;
        /// <summary>
        /// Film mode is the starting mode. The three mode flags are separate booleans, and both
        /// list builders handle every flag that is true.
        /// </summary>
        private bool _isFilmMode = true;
        private bool _isHallMode;
        private bool _isTimeMode;
        private bool _isShowWholeFilm;
        /// <summary>
        /// Business date of the schedules shown. InitData writes this field directly, so its first
        /// value skips the setter and does not update the obsolete-schedule controls.
        /// </summary>
        private DateTime _selectedScheduleDate;
        private LeftScheduleModel _selectedFilmSchedule;
        private LeftScheduleModel _selectedHallSchedule;
        /// <summary>
        /// Films ticked in time mode. Null means none are selected. When the whole-film option
        /// ticks everything, this can be the same reference as LeftTimeScheduleModelList.
        /// </summary>
        private List<LeftScheduleModel> _selectedTimeScheduleList;
        private List<KeyValueModel> _filmDimensionalList;
        private KeyValueModel _selectedFilmDimensional;
        private List<ScheduleModel> _rightFilmScheduleModelList;
        private List<ScheduleModel> _rightHallScheduleModelList;
        private List<ScheduleModel> _rightTimeScheduleModelList;
        private bool _isDisplayObsoleteSchedule;
        /// <summary>
        /// Created only in InitData after the workstation check passes. It stays null if InitData
        /// returns early or throws before that point, and Cleanup checks for that.
        /// </summary>
        private Timer _scheduleRefleshTimer;
        /// <summary>
        /// Not initialised here, so it holds the Visibility default, Visible, until the
        /// SelectedScheduleDate setter assigns it. While it is Visible, both list builders apply
        /// the obsolete filter.
        /// </summary>
        private Visibility _obsoleteButtonVisibility;
        /// <summary>
        /// Grid width strings: "*" shows the column with star sizing and "0" hides it.
        /// </summary>
        private string _obsoleteColumnWidth = "*";
        private string _filmInfoColumnWidth = "*";
        #endregion

        #region propertys
        /// <summary>
        /// 工作站提示
        /// </summary>
        public bool IsShowWorkStationTip
        {
            get
            {
                return _isShowWorkStationTip;
            }
            set
            {
                if (_isShowWorkStationTip != value)
                {
                    _isShowWorkStationTip = value;
                    RaisePropertyChanged(() => IsShowWorkStationTip);
                }
            }
        }
        /// <summary>
        /// Set to true by InitData when the workstation check fails; in that case no schedules are
        /// loaded.
        /// </summary>
        private bool _isShowWorkStationTip = false;

        /// <summary>
        /// Assigned from outside. OnSelectSeatCommand navigates through it, so it must be set
        /// before a seat command runs.
        /// </summary>
        public TicketModule TicketModule { get; set; }

        public Visibility ObsoleteButtonVisibility
        {
            get { return _obsoleteButtonVisibility; }
            set
            {
                if (_obsoleteButtonVisibility != value)
                {
                    _obsoleteButtonVisibility = value;
                    RaisePropertyChanged(() => ObsoleteButtonVisibility);
                }
            }
        }

        public string ObsoleteColumnWidth
        {
            get { return _obsoleteColumnWidth; }
            set
            {
                if (_obsoleteColumnWidth != value)
                {
                    _obsoleteColumnWidth = value;
                    RaisePropertyChanged(() => ObsoleteColumnWidth);
                }
            }
        }

        public string FilmInfoColumnWidth
        {
            get { return _filmInfoColumnWidth; }
            set
            {
                if (_filmInfoColumnWidth != value)
                {
                    _filmInfoColumnWidth = value;
                    RaisePropertyChanged(() => FilmInfoColumnWidth);
                }
            }
        }

        /// <summary>
        /// ChangeLeftScheduleList assigns a new list on every film-mode run, so the reference check
        /// here normally raises the change.
        /// </summary>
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

        public List<LeftScheduleModel> LeftHallScheduleModelList
        {
            get { return _leftHallScheduleModelList; }
            set
            {
                if (_leftHallScheduleModelList != value)
                {
                    _leftHallScheduleModelList = value;
                    RaisePropertyChanged(() => LeftHallScheduleModelList);
                }
            }
        }

        public List<LeftScheduleModel> LeftTimeScheduleModelList
        {
            get { return _leftTimeScheduleModelList; }
            set
            {
                if (_leftTimeScheduleModelList != value)
                {
                    _leftTimeScheduleModelList = value;
                    RaisePropertyChanged(() => LeftTimeScheduleModelList);
                }
            }
        }

        public bool IsFilmMode
        {
            get { return _isFilmMode; }
            set
            {
                if (_isFilmMode != value)
                {
                    _isFilmMode = value;
                    RaisePropertyChanged(() => IsFilmMode);
                    // Only switching film mode on reloads the lists; switching it off just hides
                    // the film-info column by setting its width to "0".
                    if(value)
                    {
                        ChangeLeftScheduleList();
                        FilmInfoColumnWidth = "*";
                    }
                    else
                    {
                        FilmInfoColumnWidth = "0";
                    }
                }
            }
        }

        public bool IsHallMode
        {
            get { return _isHallMode; }
            set
            {
                if (_isHallMode != value)
                {
                    _isHallMode = value;
                    RaisePropertyChanged(() => IsHallMode);
                    // As with the other modes, only turning the flag on triggers a reload. None of
                    // the mode setters clears the other flags.
                    if (value)
                    {
                        ChangeLeftScheduleList();
                    }
                }
            }
        }

        public bool IsTimeMode
        {
            get { return _isTimeMode; }
            set
            {
                if (_isTimeMode != value)
                {
                    _isTimeMode = value;
                    RaisePropertyChanged(() => IsTimeMode);
                    if(value)
                    {
                        // IsShowWholeFilm is set first so the reload ticks and selects every film.
                        // When that flag changes and the left time list already exists, its setter
                        // selects all films at once, which runs ChangeRightScheduleList before the
                        // reload finishes.
                        IsShowWholeFilm = true;
                        ChangeLeftScheduleList();
                    }
                }
            }
        }

        public LeftScheduleModel SelectedFilmSchedule
        {
            get { return _selectedFilmSchedule; }
            set
            {
                if (_selectedFilmSchedule != value)
                {
                    _selectedFilmSchedule = value;
                    RaisePropertyChanged(() => SelectedFilmSchedule);

                    // Recomputes the right film list synchronously on the calling thread. When
                    // ChangeLeftScheduleList restores the selection, that thread is its background
                    // task.
                    ChangeRightScheduleList();
                }
            }
        }

        public LeftScheduleModel SelectedHallSchedule
        {
            get { return _selectedHallSchedule; }
            set
            {
                if (_selectedHallSchedule != value)
                {
                    _selectedHallSchedule = value;
                    RaisePropertyChanged(() => SelectedHallSchedule);
                    ChangeRightScheduleList();
                }
            }
        }

        public List<LeftScheduleModel> SelectedTimeScheduleList
        {
            get { return _selectedTimeScheduleList; }
            set
            {
                // There is no equality check here, so every assignment recomputes the whole-film
                // flag and rebuilds the right list.
                _selectedTimeScheduleList = value;
                if (_selectedTimeScheduleList != null && LeftTimeScheduleModelList != null &&
                    _selectedTimeScheduleList.Count == LeftTimeScheduleModelList.Count)
                {
                    // Writes the backing field instead of the IsShowWholeFilm property, because
                    // that setter assigns SelectedTimeScheduleList again and would re-enter this
                    // one. Example: with five films on the left, ticking all five sets the flag
                    // true, unticking one leaves four and sets it false, and null also gives
                    // false.
                    _isShowWholeFilm = true;
                    RaisePropertyChanged(() => IsShowWholeFilm);
                }
                else
                {
                    _isShowWholeFilm = false;
                    RaisePropertyChanged(() => IsShowWholeFilm);
                }

                ChangeRightScheduleList();
            }
        }

        public bool IsShowWholeFilm
        {
            get { return _isShowWholeFilm; }
            set
            {
                if (_isShowWholeFilm != value)
                {
                    _isShowWholeFilm = value;
                    RaisePropertyChanged(() => IsShowWholeFilm);
                    // With no left list yet, only the flag changes; ChangeLeftScheduleList reads
                    // it later to decide whether to tick everything.
                    if (LeftTimeScheduleModelList != null)
                    {
                        if (value == true)
                        {
                            LeftTimeScheduleModelList.ForEach(x => x.IsChecked = true);
                            // Assigns the left list itself, so the count check in the
                            // SelectedTimeScheduleList setter matches and the right list is
                            // rebuilt for all films.
                            SelectedTimeScheduleList = LeftTimeScheduleModelList;
                        }
                        else
                        {
                            LeftTimeScheduleModelList.ForEach(x => x.IsChecked = false);
                            // In time mode with schedules loaded, a null selection makes
                            // ChangeRightScheduleList set the right time list to null.
                            SelectedTimeScheduleList = null;
                        }
                    }
                }
            }
        }

        public DateTime SelectedScheduleDate
        {
            get { return _selectedScheduleDate; }
            set
            {
                if (_selectedScheduleDate != value)
                {
                    _selectedScheduleDate = value;
                    RaisePropertyChanged(() => SelectedScheduleDate);
                    ChangeLeftScheduleList();
                    // The obsolete controls show only when the selected date is the current
                    // business day, a window that runs from 06:00 on that date to 06:00 the next
                    // day. Example: for date D, at 05:59 on D+1 the button is still visible, and
                    // at 06:00 on D+1 it collapses.
                    if (DateTime.Now >= _selectedScheduleDate.Date.AddHours(6) && DateTime.Now < _selectedScheduleDate.Date.AddDays(1).AddHours(6))
                    {
                        ObsoleteButtonVisibility = Visibility.Visible;
                        ObsoleteColumnWidth = "*";
                    }
                    else
                    {
                        ObsoleteButtonVisibility = Visibility.Collapsed;
                        ObsoleteColumnWidth = "0";
                    }
                }
            }
        }

        public List<KeyValueModel> FilmDimensionalList
        {
            get { return _filmDimensionalList; }
            set
            {
                if (_filmDimensionalList != value)
                {
                    _filmDimensionalList = value;
                    RaisePropertyChanged(() => FilmDimensionalList);
                }
            }
        }

        public KeyValueModel SelectedFilmDimensional
        {
            get { return _selectedFilmDimensional; }
            set
            {
                if (_selectedFilmDimensional != value)
                {
                    _selectedFilmDimensional = value;
                    RaisePropertyChanged(() => SelectedFilmDimensional);
                    // Refilters the cached TotalScheduleList without calling the data service.
                    ChangeLeftScheduleList(false);
                }
            }
        }

        public List<ScheduleModel> RightFilmScheduleModelList
        {
            get { return _rightFilmScheduleModelList; }
            set
            {
                // Each right-list change is pushed to the second-screen module with an index that
                // tells the lists apart: 0 here for film, 1 for hall and 2 for time in the two
                // setters below.
                if (_rightFilmScheduleModelList != value)
                {
                    _rightFilmScheduleModelList = value;
                    RaisePropertyChanged(() => RightFilmScheduleModelList);

                    //获取第二屏设备通信插件
                    IDoubleScreenModule doubleScreenModule = Container.GetExportedValue<IDoubleScreenModule>();
                    //发送查询场次列表命令
                    doubleScreenModule.SetSchedule(_rightFilmScheduleModelList, 0);
                }
            }
        }

        public List<ScheduleModel> RightHallScheduleModelList
        {
            get { return _rightHallScheduleModelList; }
            set
            {
                if (_rightHallScheduleModelList != value)
                {
                    _rightHallScheduleModelList = value;
                    RaisePropertyChanged(() => RightHallScheduleModelList);

                    //获取第二屏设备通信插件
                    IDoubleScreenModule doubleScreenModule = Container.GetExportedValue<IDoubleScreenModule>();
                    //发送查询场次列表命令
                    doubleScreenModule.SetSchedule(_rightHallScheduleModelList, 1);
                }
            }
        }

        public List<ScheduleModel> RightTimeScheduleModelList
        {
            get { return _rightTimeScheduleModelList; }
            set
            {
                if (_rightTimeScheduleModelList != value)
                {
                    _rightTimeScheduleModelList = value;
                    RaisePropertyChanged(() => RightTimeScheduleModelList);

                    //获取第二屏设备通信插件
                    IDoubleScreenModule doubleScreenModule = Container.GetExportedValue<IDoubleScreenModule>();
                    //发送查询场次列表命令
                    doubleScreenModule.SetSchedule(_rightTimeScheduleModelList, 2);
                }
            }
        }

        /// <summary>
        /// Shared cache of the selected date's schedules. ChangeLeftScheduleList writes it when it
        /// fetches, and both list builders read it. After a fetch fails with an ApiException, it
        /// keeps the result of the last successful fetch.
        /// </summary>
        public List<ScheduleModel> TotalScheduleList
        {
            get;
            set;
        }

        public bool IsDisplayObsoleteSchedule
        {
            get { return _isDisplayObsoleteSchedule; }
            set
            {
                if (_isDisplayObsoleteSchedule != value)
                {
                    _isDisplayObsoleteSchedule = value;
                    RaisePropertyChanged(() => IsDisplayObsoleteSchedule);
                    // As with the dimensional filter, toggling this only refilters the cached
                    // list.
                    ChangeLeftScheduleList(false);
                }
            }
        }
        #endregion 

        #region methods
        public ScheduleViewModel()
        {
            // Loading starts on a background task, so the constructor returns before any data is
            // available.
            InitData();
        }

        public void InitData()
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    //检测工作站
                    WorkstationModel workStationModel = Container.GetExportedValue<IDataService>().GetCurrentWorkstationModel();
                    // The workstation must have an Id and UsageScenarios containing "Y". Otherwise
                    // the tip shows and the method returns without setting the date, filters or
                    // timer, which leaves every list null.
                    if (workStationModel == null || string.IsNullOrWhiteSpace(workStationModel.Id) || string.IsNullOrWhiteSpace(workStationModel.UsageScenarios) || !workStationModel.UsageScenarios.Contains("Y"))
                    {
                        IsShowWorkStationTip = true;
                        return;
                    }

                    // Before 06:00 the business date is still the previous day: at 02:30 it
                    // becomes yesterday, and from 06:00 on it is today. Setting the field directly
                    // skips the setter's reload, which would otherwise run before the filter list
                    // below exists.
                    if (DateTime.Now >= DateTime.Today && DateTime.Now < DateTime.Today.AddHours(6))
                    {
                        _selectedScheduleDate = DateTime.Today.AddDays(-1);
                    }
                    else
                    {
                        _selectedScheduleDate = DateTime.Today;
                    }
                    RaisePropertyChanged(() => SelectedScheduleDate);

                    var list = Container.GetExportedValue<IDataService>().GetFilmDimensionalList();
                    // Both list builders treat the "ALL" key at index 0 as "no dimensional
                    // filter", and First() below selects it.
                    list.Insert(0, new KeyValueModel() { Key = "ALL", Value = "所有视觉".ToResourceString() });
                    FilmDimensionalList = list;
                    // Set through the field so the SelectedFilmDimensional setter does not start a
                    // reload; the single first load happens after the timer starts.
                    _selectedFilmDimensional = FilmDimensionalList.First();
                    RaisePropertyChanged(() => SelectedFilmDimensional);

                    //定时清除场次缓存并刷新界面
                    _scheduleRefleshTimer = new Timer(10 * 60 * 1000);
                    // Every 600000 ms (10 × 60 × 1000, ten minutes) this handler clears the data
                    // service cache for the date and reloads with a fresh fetch.
                    // System.Timers.Timer raises Elapsed on a thread-pool thread, so a tick can
                    // overlap a reload started by the user.
                    _scheduleRefleshTimer.Elapsed += (send, e) =>
                    {
                        // Reads _selectedScheduleDate at each tick, so the refresh follows
                        // whatever date the user has moved to.
                        Container.GetExportedValue<IDataService>().ClearSchedulesCache(_selectedScheduleDate);
                        ChangeLeftScheduleList(true);
                    };
                    _scheduleRefleshTimer.Enabled = true;
                    _scheduleRefleshTimer.Start();
                    // The first load, once the date and format are set.
                    ChangeLeftScheduleList(true);
                }
                catch (ApiException ex)
                {
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex)
                {
                    // Unexpected errors are shown and also written to the system error log; the
                    // API errors above are only shown.
                    LantatoDialog.ShowExceptionMessage(ex);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
            });
        }

        public override void Cleanup()
        {
            // The timer is null when InitData stopped before creating it.
            if (_scheduleRefleshTimer != null)
            {
                _scheduleRefleshTimer.Enabled = false;
                _scheduleRefleshTimer.Close();
                _scheduleRefleshTimer.Dispose();
            }
        }

        public ICommand ShowFilmInfoCommand
        {
            get
            {
                // Each read of a command property in this class creates a new RelayCommand.
                return new RelayCommand(OnShowFilmInfoCommand);
            }
        }

        private void OnShowFilmInfoCommand()
        {
            // Builds a distinct "Dimensional/Language" summary from the right film list and opens
            // the film info view with it and the first, earliest showing. Example: schedules
            // 2D/English, 3D/English, 2D/English give "2D/English，3D/English", joined with a
            // full-width comma. Nothing opens when the list is null or empty.
            string version = "";
            if (RightFilmScheduleModelList != null)
            {
                var first = RightFilmScheduleModelList.FirstOrDefault();
                if (first != null)
                {
                    List<string> dimensionalLanguages = new List<string>();
                    RightFilmScheduleModelList.ForEach(x =>
                    {
                        dimensionalLanguages.Add(x.Film.Dimensional + "/" + x.Film.Language);
                    });
                    version = string.Join("，", dimensionalLanguages.Distinct());
                    Container.GetExportedValue<ITicketModule>().ShowFilmInfoView(version, first);
                }
            }
        }

        public ICommand PreviousDateCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Goes through the setter, so moving one day reloads the lists and updates the
                    // obsolete controls; NextDateCommand works the same way.
                    SelectedScheduleDate = SelectedScheduleDate.AddDays(-1);
                });
            }
        }

        public ICommand NextDateCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    SelectedScheduleDate = SelectedScheduleDate.AddDays(1);
                });
            }
        }

        public ICommand SelectSeatCommand
        {
            get
            {
                return new RelayCommand<ScheduleModel>(OnSelectSeatCommand);
            }
        }

        private void OnSelectSeatCommand(ScheduleModel scheduleModel)
        {
            // Block-booked schedules first show a dialog that receives this view model. Its
            // IsCheckSeatMap result is read after ShowStandardDialog returns, and only true
            // continues to the seat view.
            if (scheduleModel.BlockBookingFlag)
            {
                BookingWholeScheduleView childWindow = new BookingWholeScheduleView();
                BookingWholeScheduleViewModel viewModel = new BookingWholeScheduleViewModel();
                viewModel.ScheduleModel = scheduleModel;
                viewModel.ScheduleViewModel = this;
                childWindow.DataContext = viewModel;
                childWindow.ShowStandardDialog();

                if (viewModel.IsCheckSeatMap == true)
                {
                    TicketModule.GoSeatView(scheduleModel);
                }
            }
            else
            {
                TicketModule.GoSeatView(scheduleModel);
            }
        }

        public ICommand LeftFilmScheduleCommand
        {
            get
            {
                return new RelayCommand<LeftScheduleModel>(OnLeftFilmScheduleCommand);
            }
        }

        private void OnLeftFilmScheduleCommand(LeftScheduleModel leftScheduleModel)
        {
            SelectedFilmSchedule = leftScheduleModel;
        }

        public ICommand LeftHallScheduleCommand
        {
            get
            {
                return new RelayCommand<LeftScheduleModel>(OnLeftHallScheduleCommand);
            }
        }

        private void OnLeftHallScheduleCommand(LeftScheduleModel leftScheduleModel)
        {
            SelectedHallSchedule = leftScheduleModel;
        }

        public ICommand LeftTimeScheduleCommand
        {
            get
            {
                return new RelayCommand<LeftScheduleModel>(OnLeftTimeScheduleCommand);
            }
        }

        private void OnLeftTimeScheduleCommand(LeftScheduleModel obj)
        {
            // The command parameter is ignored. The selection is rebuilt from the IsChecked flags
            // of every item, so the left time list must already be loaded.
            SelectedTimeScheduleList = LeftTimeScheduleModelList.Where(x => x.IsChecked).ToList();
        }

        /// <summary> 拉取场次信息并且将信息实例化显示 </summary>
        public void ChangeLeftScheduleList(bool needRefleshSchedule = true)
        {
            // Runs on a background task and returns at once. With needRefleshSchedule true it
            // fetches the date's schedules into TotalScheduleList; with false it reuses the cached
            // list, as the dimensional and obsolete filters do. It then filters and rebuilds the
            // left list for every mode flag that is true and restores a selection, which drives
            // ChangeRightScheduleList.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (needRefleshSchedule)
                    {
                        try
                        {
                            // IsBusy is raised only while a fetch runs. The finally block clears
                            // it on every exit, including the early return after an API error.
                            IsBusy = true;
                            TotalScheduleList = Container.GetExportedValue<IDataService>().GetSchedules(SelectedScheduleDate);
                        }
                        catch (ApiException ex)
                        {
                            LantatoDialog.ShowApiMessage(ex);
                            // Returning keeps the previous TotalScheduleList and leaves the lists
                            // as they were.
                            return;
                        }
                    }

                    if (TotalScheduleList != null)
                    {
                        var filterScheduleList = TotalScheduleList;
                        // The obsolete filter applies only while the button is visible, which is
                        // on the current business day; on other dates every schedule is kept. When
                        // obsolete schedules are shown, only those whose sale has ended remain;
                        // otherwise only those still on sale at this moment remain.
                        if (ObsoleteButtonVisibility == Visibility.Visible)
                        {
                            //是否显示过期场次
                        if (IsDisplayObsoleteSchedule == true)
                            {
                                filterScheduleList = filterScheduleList.Where(x => x.SaleEndDateTime < DateTime.Now).ToList();
                        }
                        else
                        {
                                filterScheduleList = filterScheduleList.Where(x => x.SaleEndDateTime >= DateTime.Now).ToList();
                            }
                        }

                        // Matches Film.Dimensional against the selected entry's Value, not its
                        // Key; the "ALL" key skips this filter.
                        if (SelectedFilmDimensional != null && SelectedFilmDimensional.Key != "ALL")
                        {
                            filterScheduleList = filterScheduleList.Where(x => x.Film.Dimensional == SelectedFilmDimensional.Value).ToList();
                        }


                    #region 影片模式
                    // Film mode makes one left item per FilmCode from that film's earliest showing
                    // and orders the items by that time. Example: film A at 14:00 and 10:00 and
                    // film B at 12:00 give A (10:00), then B (12:00).
                    if (IsFilmMode == true)
                        {
                            List<LeftScheduleModel> leftScheduleModels = new List<LeftScheduleModel>();
                        filterScheduleList.GroupBy(x => x.Film.FilmCode).ToList().ForEach(x =>
                            {
                                var firstSchedule = x.OrderBy(y => y.ShowDateTime).First();
                                leftScheduleModels.Add(new LeftScheduleModel()
                                {
                                    FilmName = firstSchedule.Film.Name,
                                    FilmShortName = firstSchedule.Film.ShortName,
                                    FilmCode = firstSchedule.Film.FilmCode,
                                    Language = firstSchedule.Film.Language,
                                    Dimensional = firstSchedule.Film.Dimensional,
                                    ShowDateTime = firstSchedule.ShowDateTime,
                                    HallCode = firstSchedule.HallCode,
                                    HallName = firstSchedule.HallName
                                });
                            });
                            LeftFilmScheduleModelList = leftScheduleModels.OrderBy(x => x.ShowDateTime).ToList();

                            // The old selection is matched by FilmCode in the new list. If that
                            // film is gone or nothing was selected, the first item is chosen, and
                            // an empty list leaves the selection null.
                            if (SelectedFilmSchedule != null)
                            {
                                SelectedFilmSchedule = LeftFilmScheduleModelList.FirstOrDefault(x => x.FilmCode == SelectedFilmSchedule.FilmCode);
                            }
                            if (SelectedFilmSchedule == null)
                            {
                                SelectedFilmSchedule = LeftFilmScheduleModelList.FirstOrDefault();
                            }

                            if (SelectedFilmSchedule != null)
                            {
                                // The restored item is a newly built object, so its check mark is
                                // set here.
                                SelectedFilmSchedule.IsChecked = true;
                            }
                        }
                    #endregion
                    #region 厅模式
                        if (IsHallMode == true)
                        {
                        // Hall mode lists every hall the data service returns, in that order,
                        // including halls with no matching schedules. Each hall shows the film of
                        // its earliest filtered showing, or only its code and name when it has
                        // none.
                        List<LeftScheduleModel> cinemaHallTemp = new List<LeftScheduleModel>();
                            List<KeyValueModel> cinemaHalls = Container.GetExportedValue<IDataService>().GetHallsList();

                            // When IsNotNullOrEmpty is false, the left hall list is set to an
                            // empty list.
                            if (cinemaHalls.IsNotNullOrEmpty())
                            {
                                foreach (KeyValueModel item in cinemaHalls)
                                {
                                var first = filterScheduleList.Where(x => x.HallCode == item.Key).OrderBy(y => y.ShowDateTime).FirstOrDefault();
                                if (first == null)
                                {
                                    cinemaHallTemp.Add(new LeftScheduleModel
                                    {
                                        HallCode = item.Key,
                                        HallName = item.Value
                                    });
                                }
                                else
                                {
                                    cinemaHallTemp.Add(new LeftScheduleModel
                                    {
                                        HallCode = item.Key,
                                        HallName = item.Value,
                                        FilmName = first.Film.Name,
                                        FilmShortName = first.Film.ShortName,
                                        FilmCode = first.Film.FilmCode,
                                        Language = first.Film.Language,
                                        Dimensional = first.Film.Dimensional,
                                        ShowDateTime = first.ShowDateTime
                                    });
                                }
                            }
                            }

                        LeftHallScheduleModelList = cinemaHallTemp;

                            // The hall selection is restored by HallCode and falls back to the
                            // first hall, the same way as the film selection.
                            if (SelectedHallSchedule != null)
                            {
                                SelectedHallSchedule = LeftHallScheduleModelList.FirstOrDefault(x => x.HallCode == SelectedHallSchedule.HallCode);
                            }
                            if (SelectedHallSchedule == null)
                            {
                                SelectedHallSchedule = LeftHallScheduleModelList.FirstOrDefault();
                            }

                            if (SelectedHallSchedule != null)
                            {
                                SelectedHallSchedule.IsChecked = true;
                            }
                        }
                    #endregion
                        #region 时间模式
                        // Time mode groups films exactly as film mode does; the difference is that
                        // several films can be ticked at once.
                        if (IsTimeMode == true)
                        {
                            List<LeftScheduleModel> leftScheduleModels = new List<LeftScheduleModel>();
                       filterScheduleList.GroupBy(x => x.Film.FilmCode).ToList().ForEach(x =>
                        {
                            var firstSchedule = x.OrderBy(y => y.ShowDateTime).First();
                            leftScheduleModels.Add(new LeftScheduleModel()
                            {
                                FilmName = firstSchedule.Film.Name,
                                FilmShortName = firstSchedule.Film.ShortName,
                                FilmCode = firstSchedule.Film.FilmCode,
                                Language = firstSchedule.Film.Language,
                                Dimensional = firstSchedule.Film.Dimensional,
                                ShowDateTime = firstSchedule.ShowDateTime,
                                HallCode = firstSchedule.HallCode,
                                HallName = firstSchedule.HallName
                            });
                        });
                        LeftTimeScheduleModelList = leftScheduleModels.OrderBy(x => x.ShowDateTime).ToList();


                        // With the whole-film option on, every film is ticked and the left list
                        // itself becomes the selection, so the count check in the setter keeps the
                        // option on.
                        if (IsShowWholeFilm == true)
                        {
                            //时间优先
                            LeftTimeScheduleModelList.ForEach(x =>
                            {
                                x.IsChecked = true;
                            });

                            SelectedTimeScheduleList = LeftTimeScheduleModelList;
                        }
                        else
                        {
                                // Otherwise, films ticked before the reload stay ticked if their
                                // FilmCode is still present, and dropped films fall out of the new
                                // selection. With no previous selection, nothing is selected here.
                                if (SelectedTimeScheduleList != null)
                                {
                                    LeftTimeScheduleModelList.ForEach(x =>
                                    {
                                        if (SelectedTimeScheduleList.Exists(y => y.FilmCode == x.FilmCode))
                                        {
                                            x.IsChecked = true;
                                        }
                                    });

                                    SelectedTimeScheduleList = LeftTimeScheduleModelList.Where(x => x.IsChecked).ToList();
                                }
                        }
                    }
                    #endregion
                    }
                }
                catch (Exception ex)
                {
                    // Any other failure while filtering or building lists is shown and logged, and
                    // the finally block still clears IsBusy.
                    LantatoDialog.ShowExceptionMessage(ex);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        public void ChangeRightScheduleList()
        {
            // Fills the right list for each active mode from the cached TotalScheduleList. It uses
            // the same obsolete and dimensional filters as ChangeLeftScheduleList so both sides
            // agree. It runs synchronously on the caller's thread and does nothing until the first
            // fetch has succeeded.
            try
            {
                if (TotalScheduleList == null)
                {
                    return;
                }

                var filterScheduleList = TotalScheduleList;

                if (ObsoleteButtonVisibility == Visibility.Visible)
                {
                    //是否显示过期场次
                    if (IsDisplayObsoleteSchedule == true)
                    {
                        filterScheduleList = TotalScheduleList.Where(x => x.SaleEndDateTime < DateTime.Now).ToList();
                    }
                    else
                    {
                        filterScheduleList = TotalScheduleList.Where(x => x.SaleEndDateTime >= DateTime.Now).ToList();
                    }
                }

                if (SelectedFilmDimensional != null && SelectedFilmDimensional.Key != "ALL")
                {
                    filterScheduleList = filterScheduleList.Where(x => x.Film.Dimensional == SelectedFilmDimensional.Value).ToList();
                }

                //影片模式
                if (IsFilmMode == true)
                {
                    // Keeps the selected film's schedules sorted by show time; with no selection
                    // the right list is cleared.
                    if (SelectedFilmSchedule != null)
                    {
                        RightFilmScheduleModelList = filterScheduleList.Where(x => x.Film.FilmCode == SelectedFilmSchedule.FilmCode).OrderBy(x => x.ShowDateTime).ToList();
                    }
                    else
                    {
                        RightFilmScheduleModelList = null;
                    }
                }

                //厅模式
                if (IsHallMode == true)
                {
                    if (SelectedHallSchedule != null)
                    {
                        // Keeps the selected hall's schedules sorted by show time; with no
                        // selection the right list is cleared.
                        RightHallScheduleModelList = filterScheduleList.Where(x => x.HallCode == SelectedHallSchedule.HallCode).OrderBy(x => x.ShowDateTime).ToList();
                    }
                    else
                    {
                        RightHallScheduleModelList = null;
                    }
                }

                if (IsTimeMode == true)
                {
                    //时间模式
                    if (SelectedTimeScheduleList != null)
                    {
                        // Keeps schedules whose film is ticked, then sorts them all by show time,
                        // so showings of different films interleave. Example: with A at 10:00 and
                        // 14:00 and B at 12:00 ticked, the result is A 10:00, B 12:00, A 14:00.
                        List<LeftScheduleModel> selectedList = SelectedTimeScheduleList.OrderBy(x => x.ShowDateTime).ToList();
                        RightTimeScheduleModelList = filterScheduleList.Where(x => selectedList.Exists(y => y.FilmCode == x.Film.FilmCode)).OrderBy(x => x.ShowDateTime).ToList();
                    }
                    else
                    {
                        RightTimeScheduleModelList = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and logged here rather than passed back to the setter that
                // triggered the rebuild.
                LantatoDialog.ShowExceptionMessage(ex);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
            }
        }
        #endregion
    }
}
