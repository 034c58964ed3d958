/*
 * Backs a screen that lists past-sale applications within a date range and status filter, and lets
 * the user resend one application. InitData fills the status choices once, at construction, with
 * an "ALL" entry first, and selects it. QueryCommand validates the range, turns the selected
 * status into a filter string and loads the list on a background task. SendAgainCommand asks the
 * data service to resend one application and marks its row INIT. Both background operations set
 * IsBusy before starting and clear it in finally; they report API errors and other exceptions
 * through dialogs, and log only the latter.
 */
using SolnoVo.Contract;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    public class PastSaleApplyManageViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Holds the rows from the latest query. Each query replaces the whole list, while
        /// OnSendAgainCommand changes a status inside an existing row.
        /// </summary>
        private List<PastSaleApplyManageModel> _pastSaleApplyManageModels;

        private List<KeyValueModel> _statusList;

        private KeyValueModel _selectedStatus;

        /// <summary>
        /// The default range runs from seven days ago through today, and OnClearCommand restores
        /// these same values.
        /// </summary>
        private DateTime _startDate = DateTime.Today.AddDays(-7);

        private DateTime _endDate = DateTime.Today;


        public PastSaleApplyManageViewModel()
        {
            InitData();
        }

        private void InitData()
        {
            // The choices are built in a fixed order: the "ALL" entry, then four statuses. Each
            // key is the enum name and each value is the localized text for that name.
            List<KeyValueModel> list = new List<KeyValueModel>();
            // OnQueryCommand and OnClearCommand match this entry by the exact key "ALL", so any
            // change to the key must be made there too.
            list.Add(new KeyValueModel
            {
                Key = "ALL",
                Value = ResourceHelper.ToResourceString("ALL")
            });
            list.Add(new KeyValueModel
            {
                Key = ApplyManageStatus.INIT.ToString(),
                Value = ResourceHelper.ToResourceString(ApplyManageStatus.INIT.ToString())
            });
            list.Add(new KeyValueModel
            {
                Key = ApplyManageStatus.PASSED.ToString(),
                Value = ResourceHelper.ToResourceString(ApplyManageStatus.PASSED.ToString())
            });
            list.Add(new KeyValueModel
            {
                Key = ApplyManageStatus.REJECTED.ToString(),
                Value = ResourceHelper.ToResourceString(ApplyManageStatus.REJECTED.ToString())
            });
            list.Add(new KeyValueModel
            {
                Key = ApplyManageStatus.SEND_FAILED.ToString(),
                Value = ResourceHelper.ToResourceString(ApplyManageStatus.SEND_FAILED.ToString())
            });
            StatusList = list;
            // Selecting the first entry makes "ALL" the initial filter.
            SelectedStatus = StatusList.FirstOrDefault();
        }

        public ICommand BackCommand => new RelayCommand(OnBackCommand);


        public ICommand QueryCommand => new RelayCommand(OnQueryCommand);


        public ICommand ClearCommand => new RelayCommand(OnClearCommand);


        public ICommand SendAgainCommand => new RelayCommand<PastSaleApplyManageModel>(OnSendAgainCommand, OnCanSendAgainCommand);

        /// <summary>
        /// Only INIT and SEND_FAILED rows can be resent, so PASSED and REJECTED rows leave the
        /// command disabled for that row.
        /// </summary>
        private bool OnCanSendAgainCommand(PastSaleApplyManageModel pastSaleApplyManageModel)
        {
            if (pastSaleApplyManageModel.Status == ApplyManageStatus.INIT || pastSaleApplyManageModel.Status == ApplyManageStatus.SEND_FAILED)
            {
                return true;
            }
            return false;
        }

        private void OnSendAgainCommand(PastSaleApplyManageModel pastSaleApplyManageModel)
        {
            IsBusy = true;
            Task.Factory.StartNew(delegate
            {
                try
                {
                    Global.Container.GetExportedValue<IDataService>().ResendPastSaleApply(pastSaleApplyManageModel.PastSaleApplyNo);
                    // The row is found by application number and set to INIT in place rather than
                    // re-queried. First throws if the row is no longer in the current list, and
                    // the general catch below then reports that error.
                    PastSaleApplyManageModels.First((PastSaleApplyManageModel x) => x.PastSaleApplyNo == pastSaleApplyManageModel.PastSaleApplyNo).Status = ApplyManageStatus.INIT;
                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("发送成功"), LantatoDialogIcon.Success);
                }
                catch (Contract.CustomException.ApiException ex)
                {
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex2)
                {
                    LantatoDialog.ShowExceptionMessage(ex2);
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex2);
                }
                finally
                {
                    // Runs whether the resend succeeded or failed, so the busy state never stays
                    // on.
                    IsBusy = false;
                }
            });
        }

        private void OnBackCommand()
        {
            Global.Container.GetExportedValue<IMainModule>().GoBackView();
        }

        private void OnQueryCommand()
        {
            // An inverted range is rejected before any service call, and IsBusy is left unchanged.
            if (StartDate > EndDate)
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("开始时间不可以大于结束时间"), "");
                return;
            }
            // An empty string means no status filter. It is sent when nothing is selected or when
            // "ALL" is chosen.
            string status = "";
            if (SelectedStatus != null && SelectedStatus.Key != "ALL")
            {
                status = SelectedStatus.Key;
            }
            IsBusy = true;
            Task.Factory.StartNew(delegate
            {
                try
                {
                    // The end bound is moved to the last second of the end day, so an end date at
                    // midnight becomes 23:59:59 of that day and the whole day is included.
                    // StartDate is passed unchanged, so a midnight start also includes its whole
                    // day.
                    PastSaleApplyManageModels = Global.Container.GetExportedValue<IDataService>().GetPastSaleApplyList(StartDate, EndDate.AddDays(1.0).AddSeconds(-1.0), status);
                }
                catch (Contract.CustomException.ApiException ex)
                {
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex2)
                {
                    LantatoDialog.ShowExceptionMessage(ex2);
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex2);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        private void OnClearCommand()
        {
            StartDate = DateTime.Today.AddDays(-7);
            EndDate = DateTime.Today;
            // Picks the entry by its "ALL" key rather than by position, so it still works if the
            // list order changes.
            SelectedStatus = StatusList.FirstOrDefault((KeyValueModel x) => x.Key == "ALL");
        }

        /// <summary>
        /// Each setter raises a change notification only when the new value differs, so assigning
        /// the same value does not refresh the view.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                if (_startDate != value)
                {
                    _startDate = value;
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime EndDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                if (_endDate != value)
                {
                    _endDate = value;
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public List<KeyValueModel> StatusList
        {
            get
            {
                return _statusList;
            }
            set
            {
                if (_statusList != value)
                {
                    _statusList = value;
                    RaisePropertyChanged(() => StatusList);
                }
            }
        }

        public KeyValueModel SelectedStatus
        {
            get
            {
                return _selectedStatus;
            }
            set
            {
                if (_selectedStatus != value)
                {
                    _selectedStatus = value;
                    RaisePropertyChanged(() => SelectedStatus);
                }
            }
        }

        /// <summary>
        /// The comparison is by reference, so a new list instance from a query notifies the view.
        /// Status changes to rows inside the list do not raise this property's notification.
        /// </summary>
        public List<PastSaleApplyManageModel> PastSaleApplyManageModels
        {
            get
            {
                return _pastSaleApplyManageModels;
            }
            set
            {
                if (_pastSaleApplyManageModels != value)
                {
                    _pastSaleApplyManageModels = value;
                    RaisePropertyChanged(() => PastSaleApplyManageModels);
                }
            }
        }
    }
}
