/*
 * Shows film details for a list of showtimes, one at a time, and pages through ScheduleModels with
 * Previous and Next. Selecting a showtime copies its film duration, through status, lowest price
 * and film code into the view model and builds a "dimensional/language" string. It then starts a
 * background fetch that fills FilmDetailModel. CurrentIndex counts from 1, and TotalIndex comes
 * from whichever of ScheduleModels or FilmList was set last. Paging always reads ScheduleModels. A
 * request counter makes sure only the most recently started fetch can set FilmDetailModel.
 */
using SolnoVo.Contract;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    internal class FilmInfoViewModel : LantatoViewModelBase
    {
        private FilmDetailModel _filmDetailModel;
        public FilmDetailModel FilmDetailModel
        {
            get { return _filmDetailModel; }
            set
            {
                if (_filmDetailModel != value)
                {
                    _filmDetailModel = value;
                    RaisePropertyChanged(() => FilmDetailModel);
                }
            }
        }

        private string _dimensionalLanguages;
        public string DimensionalLanguages
        {
            get { return _dimensionalLanguages; }
            set
            {
                if (_dimensionalLanguages != value)
                {
                    _dimensionalLanguages = value;
                    RaisePropertyChanged(() => DimensionalLanguages);
                }
            }
        }

        /// <summary>
        /// LeastPrice, Duration and FilmCode raise no change notification of their own. Changing the
        /// selected showtime raises it for them.
        /// </summary>
        public decimal LeastPrice { get; set; }

        public int Duration { get; set; }

        public string FilmCode { get; set; }

        private bool _isThroughStatus;
        public bool IsThroughStatus
        {
            get { return _isThroughStatus; }
            set
            {
                if (_isThroughStatus != value)
                {
                    _isThroughStatus = value; 
                    RaisePropertyChanged(() => IsThroughStatus);
                }
            }
        }

        private List<ScheduleModel> _scheduleModels;
        public List<ScheduleModel> ScheduleModels
        {
            get { return _scheduleModels; }
            set
            {
                // Sets TotalIndex to the list's count. It selects no showtime and leaves
                // CurrentIndex unchanged, and TotalIndex itself raises no notification.
                _scheduleModels = value;
                TotalIndex = _scheduleModels.Count;
            }
        }

        private ScheduleModel _selectScheduleModel;
        public ScheduleModel SelectScheduleModel
        {
            get { return _selectScheduleModel; }
            set
            {
                _selectScheduleModel = value;
                // A null selection is stored, but nothing else changes and no fetch starts.
                if (_selectScheduleModel !=null)
                {
                    Duration = _selectScheduleModel.Film.Duration;
                    IsThroughStatus = _selectScheduleModel.ThroughStatus;
                    LeastPrice = _selectScheduleModel.LeastPrice;
                    FilmCode = _selectScheduleModel.Film.FilmCode;
                    RaisePropertyChanged(() => Duration);
                    RaisePropertyChanged(() => LeastPrice);
                    RaisePropertyChanged(() => FilmCode);
                    // Example: "3D" and "English" give "3D/English".
                    DimensionalLanguages = _selectScheduleModel.Film.Dimensional + "/" + _selectScheduleModel.Film.Language;
                    // Each change of showtime starts its own detail fetch. Fetches can overlap,
                    // and only the most recently started one sets FilmDetailModel.
                    GetFilmInfo(_selectScheduleModel.Film.FilmCode);
                }
            }
        }

        /// <summary>
        /// Position n shows ScheduleModels[n - 1]. Example: with 3 showtimes and CurrentIndex 3,
        /// Next is disabled because 3 &lt; 3 is false, and Previous moves to 2 and selects
        /// ScheduleModels[1].
        /// </summary>
        private int _currentIndex = 1;
        public int CurrentIndex
        {
            get { return _currentIndex; }
            set
            {
                if (_currentIndex != value)
                {
                    _currentIndex = value; 
                    RaisePropertyChanged(()=>CurrentIndex);
                }
            }
        }

        public int TotalIndex { get; set; }

        private List<string> _filmList;
        public List<string> FilmList
        {
            get { return _filmList; }
            set
            {
                // Only the list's count is used here, and it overwrites the TotalIndex set by
                // ScheduleModels.
                _filmList = value;
                TotalIndex = FilmList.Count;
            }
        }

        public ICommand NextCommand
        {
            get { return new RelayCommand(OnNextCommand, OnCanNextCommand); }
        }

        private bool OnCanNextCommand()
        {
            return CurrentIndex < TotalIndex;
        }

        public ICommand PreviousCommand
        {
            get { return new RelayCommand(OnPreviousCommand, OnCanPreviousCommand); }
        }
        private bool OnCanPreviousCommand()
        {
            return CurrentIndex > 1;
        }
        private void OnPreviousCommand()
        {
            // The index is changed first and then used to choose the showtime, so the element
            // picked is the one at the new position.
            CurrentIndex = CurrentIndex - 1;
            SelectScheduleModel = ScheduleModels[CurrentIndex - 1];
        }

        private void OnNextCommand()
        {
            CurrentIndex = CurrentIndex + 1;
            SelectScheduleModel = ScheduleModels[CurrentIndex - 1];
        }

        /// <summary>
        /// Number of the most recently started detail fetch. Each GetFilmInfo call increments it
        /// atomically.
        /// </summary>
        private int _filmInfoRequest;

        public void GetFilmInfo(string filmCode)
        {
            IsBusy = true;
            int request = System.Threading.Interlocked.Increment(ref _filmInfoRequest);
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    var filmDetail = Container.GetExportedValue<Contract.Interface.DataService.IDataService>().GetFilmDetail(filmCode);
                    // CompareExchange with 0 and 0 reads the counter atomically without changing
                    // it. Example: fetches 1 and 2 start, and fetch 1 returns after fetch 2 began,
                    // so 1 differs from 2 and its result is dropped. Errors from stale fetches are
                    // still shown.
                    if (request == System.Threading.Interlocked.CompareExchange(ref _filmInfoRequest, 0, 0))
                    {
                        FilmDetailModel = filmDetail;
                    }
                }
                catch (ApiException ex)
                {
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Container.GetExportedValue<Contract.Interface.LogService.ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }
    }
}
