/*
 * Backs a screen for browsing refund applications. The constructor loads the hall and status
 * filter lists. QueryCommand fetches the applications that match a date range, a hall and a
 * status. SendAgainCommand resends an application whose status is SEND_FAILED. Loading the halls
 * and running the query both happen on a background task that sets IsBusy for the duration. Both
 * report ApiException through the API message dialog, and any other exception through the
 * exception dialog and the system error log. Filter keys of "ALL" are turned into empty strings
 * before querying.
 */
using SolnoVo.Contract;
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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    public class RefundTicketApplyManageViewModel : LantatoViewModelBase
    {
        #region "字段"

        private List<RefundTicketApplyModel> _refundTicketApplyModels;
        private RefundTicketApplyModel _selectedRefundTicketApplyModel;
        /// <summary>
        /// The default query range is the last seven days up to today. OnClearCommand restores the
        /// same defaults, so the two places must be changed together.
        /// </summary>
        private DateTime _startDate = DateTime.Today.AddDays(-7);
        private DateTime _endDate = DateTime.Today;
        private List<KeyValueModel> _hallsList;
        private KeyValueModel _selectedHall;
        private List<KeyValueModel> _statusList;
        private KeyValueModel _selectedStatus;

        #endregion

        #region "构造函数"

        public RefundTicketApplyManageViewModel()
        {
            this.InitData();
        }

        #endregion

        #region "方法"

        /// <summary>
        /// 加载数据
        /// </summary>
        private void InitData()
        {
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // This runs on a worker thread, so SelectedHall stays null until the load
                    // completes. OnQueryCommand treats a null hall the same as ALL.
                    HallsList = Container.GetExportedValue<IDataService>().GetHallsList();
                    if (HallsList != null)
                    {
                        // The check avoids a second ALL entry if the service already supplies one.
                        // Inserting at index 0 makes ALL the entry that FirstOrDefault below picks
                        // as the default selection.
                        if (!HallsList.Exists(x => x.Key == "ALL"))
                        {
                            HallsList.Insert(0,
                                new KeyValueModel
                                {
                                    Key = "ALL",
                                    Value = "ALL".ToResourceString()
                                });
                        }
                    }
                    // When the service returns null, both HallsList and SelectedHall stay null,
                    // and queries then send an empty hall code.
                    SelectedHall = HallsList != null ? HallsList.FirstOrDefault() : null;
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

            // Unlike the hall list, the status list is built synchronously, so StatusList and
            // SelectedStatus are already set when the constructor returns.
            var statusList = new List<KeyValueModel>();
            statusList.Add(new KeyValueModel
            {
                Key = "ALL",
                Value = "ALL".ToResourceString()
            });
            // Only these four statuses are offered. Key holds the enum name, which is sent as the
            // status filter, and Value holds its localized text.
            foreach (ApplyManageStatus status in new[]
            {
                ApplyManageStatus.SEND_FAILED,
                ApplyManageStatus.INIT,
                ApplyManageStatus.PASSED,
                ApplyManageStatus.REJECTED
            })
            {
                statusList.Add(new KeyValueModel
                {
                    Key = status.ToString(),
                    Value = status.ToString().ToResourceString()
                });
            }
            StatusList = statusList;
            SelectedStatus = statusList.FirstOrDefault();
        }

        #endregion

        #region "命令"

        /// <summary>
        /// 返回
        /// </summary>
        public ICommand BackCommand
        {
            get { return new RelayCommand(this.OnBackCommand); }
        }

        /// <summary>
        /// 查询
        /// </summary>
        public ICommand QueryCommand
        {
            get { return new RelayCommand(this.OnQueryCommand); }
        }

        /// <summary>
        /// 清除查询条件
        /// </summary>
        public ICommand ClearCommand
        {
            get { return new RelayCommand(this.OnClearCommand); }
        }

        /// <summary>
        /// 重新发送
        /// </summary>
        public ICommand SendAgainCommand
        {
            // Each read of the property builds a new RelayCommand. Its can-execute predicate
            // limits resending to rows whose status is SEND_FAILED.
            get { return new RelayCommand<RefundTicketApplyModel>(this.OnSendAgainCommand, this.OnCanSendAgainCommand); }
        }

        #endregion

        #region "命令实现"

        private bool OnCanSendAgainCommand(RefundTicketApplyModel refundTicketApplyModel)
        {
            if (refundTicketApplyModel.Status == ApplyManageStatus.SEND_FAILED)
            {
                return true;
            }
            return false;
        }

        private void OnSendAgainCommand(RefundTicketApplyModel refundTicketApplyModel)
        {
            try
            {
                // This call runs on the calling thread, unlike the query. If it throws, the status
                // change and the success toast are both skipped.
                Container.GetExportedValue<IDataService>().ResendRefundOrder(refundTicketApplyModel.RefundApplyNo);
                // The row is looked up by RefundApplyNo in the current list and set to INIT, which
                // makes OnCanSendAgainCommand return false for it. First throws
                // InvalidOperationException when no row matches, and the general catch handles
                // that.
                RefundTicketApplyModels.First(x => x.RefundApplyNo == refundTicketApplyModel.RefundApplyNo).Status = ApplyManageStatus.INIT;
                LantatoDialog.ShowToastMessage("发送成功".ToResourceString(), LantatoDialogIcon.Success);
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
        }

        private void OnQueryCommand()
        {
            // An inverted range is rejected before IsBusy is set, so no background work starts.
            if (StartDate > EndDate)
            {
                LantatoDialog.ShowMessage("开始时间不可以大于结束时间".ToResourceString(),"");
                return;
            }
            // A missing selection or the ALL entry is passed to the service as an empty string.
            // The status filter below follows the same rule.
            string hallCode = "";
            if (SelectedHall != null && SelectedHall.Key != "ALL")
            {
                hallCode = SelectedHall.Key;
            }
            string status = "";
            if (SelectedStatus != null && SelectedStatus.Key != "ALL")
            {
                status = SelectedStatus.Key;
            }
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // The end date is widened to the last second of its day: an EndDate at
                    // midnight becomes 23:59:59 of the same day, so applications from the whole
                    // end day are included. StartDate is passed as is. If the call fails, the
                    // previous list stays in place.
                    RefundTicketApplyModels = Container.GetExportedValue<IDataService>().GetAppliedRefundOrderList(StartDate, EndDate.AddDays(1).AddSeconds(-1), hallCode, status);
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

        private void OnBackCommand()
        {
            // Navigation back is delegated to the main module.
            Container.GetExportedValue<IMainModule>().GoBackView();
        }

        private void OnClearCommand()
        {
            // The null checks cover a hall or status list that failed to load or is still loading.
            // Selections are reset to the ALL entry, looked up by key rather than by position.
            if (HallsList != null)
            {
                SelectedHall = HallsList.FirstOrDefault(x => x.Key == "ALL");
            }
            if (StatusList != null)
            {
                SelectedStatus = StatusList.FirstOrDefault(x => x.Key == "ALL");
            }
            // These must match the field initializers so that clearing returns to the screen's
            // initial range.
            StartDate = DateTime.Today.AddDays(-7);
            EndDate = DateTime.Today;
        }

        #endregion

        #region "属性"

        /// <summary>
        /// 查询起始日期
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                // Each setter raises PropertyChanged only when the value differs, so assigning the
                // same value again does not trigger bindings.
                if (_startDate != value)
                {
                    _startDate = value;
                    this.RaisePropertyChanged(() => this.StartDate);
                }
            }
        }

        /// <summary>
        /// 查询结束日期
        /// </summary>
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                if (_endDate != value)
                {
                    _endDate = value;
                    this.RaisePropertyChanged(() => this.EndDate);
                }
            }
        }

        /// <summary>
        /// 影厅列表
        /// </summary>
        public List<KeyValueModel> HallsList
        {
            get { return _hallsList; }
            set
            {
                // For list properties the comparison is by reference: assigning a new list
                // notifies, but inserting into the existing list does not.
                if (_hallsList != value)
                {
                    _hallsList = value;
                    this.RaisePropertyChanged(() => this.HallsList);
                }
            }
        }

        /// <summary>
        /// 选择的影厅
        /// </summary>
        public KeyValueModel SelectedHall
        {
            get { return _selectedHall; }
            set
            {
                if (_selectedHall != value)
                {
                    _selectedHall = value;
                    this.RaisePropertyChanged(() => this.SelectedHall);
                }
            }
        }

        /// <summary>
        /// 申请状态
        /// </summary>
        public List<KeyValueModel> StatusList
        {
            get { return _statusList; }
            set
            {
                if (_statusList != value)
                {
                    _statusList = value;
                    this.RaisePropertyChanged(() => this.StatusList);
                }
            }
        }

        /// <summary>
        /// 当前选择的申请状态
        /// </summary>
        public KeyValueModel SelectedStatus
        {
            get { return _selectedStatus; }
            set
            {
                if (_selectedStatus != value)
                {
                    _selectedStatus = value;
                    this.RaisePropertyChanged(() => this.SelectedStatus);
                }
            }
        }

        /// <summary>
        /// 退票申请列表
        /// </summary>
        public List<RefundTicketApplyModel> RefundTicketApplyModels
        {
            get { return this._refundTicketApplyModels; }
            set
            {
                // OnSendAgainCommand changes an item's Status without replacing the list, so this
                // setter is not involved in that update.
                if (_refundTicketApplyModels != value)
                {
                    _refundTicketApplyModels = value;
                    this.RaisePropertyChanged(() => this.RefundTicketApplyModels);
                }
            }
        }

        /// <summary>
        /// 当前选择的记录
        /// </summary>
        public RefundTicketApplyModel SelectedRefundTicketApplyModel
        {
            get { return this._selectedRefundTicketApplyModel; }
            set
            {
                if (_selectedRefundTicketApplyModel != value)
                {
                    _selectedRefundTicketApplyModel = value;
                    this.RaisePropertyChanged(() => this.SelectedRefundTicketApplyModel);
                }
            }
        }

        #endregion
    }
}
