/*
 * ViewModel for a screen that searches employees by id, name and card status and then binds,
 * unbinds, freezes or unfreezes a selected employee's card. Each search or card action runs its
 * data-service call on a background task with IsBusy set, and hands changes to Users or to the
 * affected row back through the UI dispatcher. Card commands receive the row item as their
 * parameter and update that row in place on success instead of searching again. Only OnSearch
 * returns early while IsBusy is already set.
 */
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.More;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace SolnoVo.Modules.Login.More.ViewModel
{
    /// <summary>
    /// 绑定员工卡界面VM
    /// </summary>
    public class BindEmployeeCardViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Starts as a prompt to search; after each search it becomes an empty string when rows
        /// were found, or a not-found message otherwise.
        /// </summary>
        private string _emptyMessage = string.Empty;//提示语
        private string _userId = string.Empty;
        private string _userName = string.Empty;

        /// <summary>
        /// Filter options built in InitData; entry 0 is All, which becomes the default
        /// SelectStatus.
        /// </summary>
        private List<KeyValueModel<BindEmployeeCardStatus, string>> _statusList;
        /// <summary>
        /// Cleared at the start of each search and filled through the dispatcher; card actions
        /// change its items in place rather than replacing them.
        /// </summary>
        public ObservableCollection<BindEmployeeCardMode> Users { get; set; }//员工集合
        public List<KeyValueModel<BindEmployeeCardStatus, string>> StatusList
        {
            get => _statusList;
            set => Set(() => StatusList, ref _statusList, value);
        }

        public string UserId
        {
            get => _userId;
            set => Set(() => UserId, ref _userId, value);
        }
        public string UserName
        {
            get => _userName;
            set => Set(() => UserName, ref _userName, value);
        }
        private BindEmployeeCardStatus _selectStatus;
        public BindEmployeeCardStatus SelectStatus
        {
            get => _selectStatus;
            set => Set(() => SelectStatus, ref _selectStatus, value);
        }
        

        public string EmptyMessage
        {
            get => _emptyMessage;
            set => Set(() => EmptyMessage, ref _emptyMessage, value);
        }

        /// <summary>
        /// InitData goes through the property setters, so it raises change notifications; the
        /// prompt text is written to the field directly, so no notification is raised for it.
        /// </summary>
        public BindEmployeeCardViewModel()
        {
            InitData();
            Users = new ObservableCollection<BindEmployeeCardMode>();
            _emptyMessage = ResourceHelper.ToResourceString("请查询员工信息");
        }

        private void InitData()
        {
            //绑定状态
            StatusList = new List<KeyValueModel<BindEmployeeCardStatus, string>>()
            {
                 new KeyValueModel<BindEmployeeCardStatus, string>(){ Key = BindEmployeeCardStatus.All, Value = ResourceHelper.ToResourceString("全部")},
                 new KeyValueModel<BindEmployeeCardStatus, string>(){ Key = BindEmployeeCardStatus.UnBinding, Value = ResourceHelper.ToResourceString("未绑定") },
                 new KeyValueModel<BindEmployeeCardStatus, string>(){ Key = BindEmployeeCardStatus.Binding, Value = ResourceHelper.ToResourceString("已绑定") },
                 new KeyValueModel<BindEmployeeCardStatus, string>(){ Key = BindEmployeeCardStatus.Freezed, Value =ResourceHelper.ToResourceString("已冻结") }
            };
            // Defaults to All, which OnSearch sends to the service as an empty status filter.
            SelectStatus = StatusList[0].Key;
        }


        #region 返回
        /// <summary>
        /// 返回
        /// </summary>
        public ICommand BackCommand => new RelayCommand(OnBack);

        #endregion

        #region 搜索

        /// <summary>
        /// 搜索
        /// </summary>
        public ICommand SearchCommand => new RelayCommand(OnSearch);

        #endregion

        #region 清空搜索

        /// <summary>
        /// 清空搜索
        /// </summary>
        public ICommand ClearSearchCommand => new RelayCommand(OnClearSearch);

        #endregion

        #region 绑定

        /// <summary>
        /// 绑定
        /// </summary>
        public ICommand BindingCommand => new RelayCommand<BindEmployeeCardMode>(OnBinding);

        #endregion

        #region 解绑

        /// <summary>
        /// 解绑
        /// </summary>
        public ICommand UnBindingCommand => new RelayCommand<BindEmployeeCardMode>(OnUnBinding);

        #endregion

        #region 冻结

        /// <summary>
        /// 冻结
        /// </summary>
        public ICommand FreezeCommand => new RelayCommand<BindEmployeeCardMode>(OnFreeze);

        #endregion

        #region 解冻

        /// <summary>
        /// 解冻
        /// </summary>
        public ICommand UnFreezeCommand => new RelayCommand<BindEmployeeCardMode>(OnUnFreeze);

        #endregion


        #region Method


        /// <summary>
        /// 返回
        /// </summary>
        private void OnBack()
        {
            // Navigates back on both the main module and the double-screen module, in that order.
            Container.GetExportedValue<IMainModule>().GoBackView();
            Container.GetExportedValue<IDoubleScreenModule>().GoBack();
        }


        /// <summary>
        /// 搜索
        /// </summary>
        private void OnSearch()
        {
            // Re-entrancy guard: a second search request while a query is running is ignored.
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            // Runs on the calling thread before the task starts, so old results disappear at once.
            Users.Clear();
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    
                    // The fields are read when the task runs, not when the command fires. The
                    // status is sent as an empty string for All, and otherwise as the enum's
                    // integer value as text.
                    var result = Container.GetExportedValue<IDataService>().QueryCardAuths(_userId, _userName, _selectStatus == BindEmployeeCardStatus.All ? "": ((int)_selectStatus).ToString());
                    // Users is bound to the view, so it is filled on the UI dispatcher; Invoke
                    // waits until the rows are added.
                    DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                    {
                        if (result.IsNotNullOrEmpty())
                        {
                            Users.AddRange(result);                          
                        }                       
                    }));                    
                }
                catch (ApiException apiEx)
                {
                    // Service errors are shown to the user without logging; any other exception is
                    // both shown and written to the system error log.
                    LantatoDialog.ShowApiMessage(apiEx);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowMessage(ex.Message);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    // Because this runs in finally, EmptyMessage is refreshed even after a failed
                    // query, and then it shows the not-found text since Users was cleared.
                    IsBusy = false;
                    DispatcherHelper.UIDispatcher.Invoke(new Action(()=> 
                    {
                        // For example, zero rows returned gives the localized not-found message;
                        // any rows give an empty string.
                        EmptyMessage = Users.IsNotNullOrEmpty() ? "" : ResourceHelper.ToResourceString("未查询到员工信息");
                    }));
                }
            });
        }


        /// <summary>
        /// 清空搜索
        /// </summary>
        private void OnClearSearch()
        {
            // Only the text filters are reset; SelectStatus and the current Users list stay as
            // they are.
            UserId = string.Empty;
            UserName = string.Empty;
        }

        /// <summary>
        /// 冻结
        /// </summary>
        /// <param name="employee"></param>
        private void OnFreeze(BindEmployeeCardMode employee)
        {
            // A null row parameter does nothing.
            if (employee is null)
            {
                return;
            }           
            // Asks for confirmation with custom button captions; any result other than Yes cancels
            // without calling the service.
            if (LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("冻结该员工卡"), "", MessageBoxButton.YesNo, new string[] { ResourceHelper.ToResourceString("冻结"), ResourceHelper.ToResourceString("取消") }) != MessageBoxResult.Yes)
            {
                return;
            }
            IsBusy = true;
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    // Action code "2" freezes the card; no chip number is sent, so an empty string
                    // is passed.
                    Container.GetExportedValue<IDataService>().BindingCardAuth(employee.AccountId, "", "2");//绑定状态 0：绑定 1：解绑 2: 冻结 3:解冻
                    DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                    {
                        // On success the row is updated locally; it stays in Users even if it no
                        // longer matches the current status filter.
                        employee.BindingStaus = (int)BindEmployeeCardStatus.Freezed;
                    }));
                    // Only reached when the service call did not throw.
                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("冻结成功"));
                }
                catch (ApiException apiEx)
                {
                    LantatoDialog.ShowApiMessage(apiEx);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowMessage(ex.Message);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    // Cleared on success and on failure alike.
                    IsBusy = false;
                } 
            });
        }
        /// <summary>
        /// 解冻
        /// </summary>
        /// <param name="employee"></param>
        private void OnUnFreeze(BindEmployeeCardMode employee)
        {
            if (employee is null)
            {
                return;
            }            
            if (LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("解冻该员工卡"), "", MessageBoxButton.YesNo, new string[] { ResourceHelper.ToResourceString("解冻"), ResourceHelper.ToResourceString("取消") }) != MessageBoxResult.Yes)
            {
                return;
            }
            IsBusy = true;
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    // Action code "3" unfreezes; afterwards the row is shown as Binding, not
                    // UnBinding.
                    Container.GetExportedValue<IDataService>().BindingCardAuth(employee.AccountId, "", "3");//绑定状态 0：绑定 1：解绑 2:冻结 3：解冻
                    DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                    {
                        // Status only; BindingDate keeps its earlier value.
                        employee.BindingStaus = (int)BindEmployeeCardStatus.Binding;
                    }));
                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("解冻成功"));
                }
                catch (ApiException apiEx)
                {
                    LantatoDialog.ShowApiMessage(apiEx);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowMessage(ex.Message);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    // Cleared on success and on failure alike.
                    IsBusy = false;
                }
            });
        }
        /// <summary>
        /// 绑定
        /// </summary>
        /// <param name="employee"></param>
        private void OnBinding(BindEmployeeCardMode employee)
        {
            if (employee is null)
            {
                return;
            }
            //获取卡号
            var chipNo = Container.GetExportedValue<IMemberModule>().GetCardChip();
            // A null or empty chip number shows a failure message and skips the service call.
            if (string.IsNullOrEmpty(chipNo))
            {
                LantatoDialog.ShowMutiMessage(ResourceHelper.ToResourceString("绑定失败"), "", "", "",MessageBoxButton.OK);               
                return;
            }
            IsBusy = true;
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    // Action code "0" binds the chip number just read to the employee's account.
                    Container.GetExportedValue<IDataService>().BindingCardAuth(employee.AccountId, chipNo, "0");//绑定状态 0：绑定 1：解绑
                    DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                    {
                        // The binding date is the local clock time at the moment of success, not a
                        // value returned by the service.
                        employee.BindingDate = DateTime.Now;
                        employee.BindingStaus = (int)BindEmployeeCardStatus.Binding;
                    }));
                    // Only reached when the service call did not throw.
                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("绑定成功"));
                }
                catch (ApiException apiEx)
                {
                    LantatoDialog.ShowApiMessage(apiEx);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowMessage(ex.Message);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    // Cleared on success and on failure alike.
                    IsBusy = false;
                }
            });
        }
        /// <summary>
        /// 解绑
        /// </summary>
        /// <param name="employee"></param>
        private void OnUnBinding(BindEmployeeCardMode employee)
        {
            if (employee is null)
            {
                return;
            }           
            // Same confirmation pattern as freeze and unfreeze; anything other than Yes leaves the
            // card bound.
            if (LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("解绑该员工卡"), "", MessageBoxButton.YesNo, new string[] { ResourceHelper.ToResourceString("解绑"), ResourceHelper.ToResourceString("取消") }) != MessageBoxResult.Yes)
            {
                return;
            }
            IsBusy = true;
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    // Action code "1" unbinds; no chip number is needed, so an empty string is
                    // passed.
                    Container.GetExportedValue<IDataService>().BindingCardAuth(employee.AccountId, "", "1");//绑定状态 0：绑定 1：解绑
                    DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                    {
                        // Status and binding date are reset together, so an unbound row shows no
                        // date.
                        employee.BindingStaus = (int)BindEmployeeCardStatus.UnBinding;
                        employee.BindingDate = null;
                    }));
                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("解绑成功"));
                }
                catch (ApiException apiEx)
                {
                    LantatoDialog.ShowApiMessage(apiEx);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowMessage(ex.Message);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    // Cleared on success and on failure alike.
                    IsBusy = false;
                }
            });
        }
        #endregion

    }
}
