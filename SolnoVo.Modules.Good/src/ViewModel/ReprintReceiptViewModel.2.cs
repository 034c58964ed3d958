/*
 * View model for searching orders and reprinting their receipts. On construction it loads the
 * available workstations on a background task, adds an "All" entry when one is missing and selects
 * the first entry. QueryCommand passes the order number, payment-amount range and selected
 * workstation to IDataService on another background task and publishes the matches through
 * GoodOrderInfoModelList. ClearCommand resets those criteria and the results, and
 * ReprintReceiptCommand opens a dialog for one order. Both tasks set IsBusy beforehand, clear it
 * in finally and report failures through LantatoDialog.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using SolnoVo.Contract;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Helper;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Modules.Good.View;
using SolnoVo.Modules.Good.ViewModel;

namespace SolnoVo.Modules.Good.ViewModel
{
    /// <summary>
    /// Criteria and results are change-notifying properties, so the bound view updates when a
    /// background task assigns them.
    /// </summary>
    class ReprintReceiptViewModel : LantatoViewModelBase
    {
        #region field

        private string _orderNo;
        private decimal _minPayAmount;
        private decimal _maxPayAmount;
        /// <summary>
        /// Filled once by the constructor; its first entry becomes the default selection there and
        /// in OnClearCommand.
        /// </summary>
        private List<KeyValueModel> _workstationList;
        private KeyValueModel _selectedWorkstation;
        /// <summary>
        /// Result of the last successful query; null before any query succeeds and again after
        /// clearing.
        /// </summary>
        private List<GoodOrderInfoModel> _goodOrderInfoModelList;

        #endregion

        /// <summary>
        /// Returns before the workstations are loaded: WorkstationList and SelectedWorkstation stay
        /// null until the background task finishes, and remain null if the load fails.
        /// </summary>
        public ReprintReceiptViewModel()
        {
            //初始化数据
            IsBusy = true;
            // Loading runs off the calling thread; IsBusy, set just above, is cleared in the
            // finally block whether the load succeeds or throws.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var workstationList = Container.GetExportedValue<IDataService>().GetAvaliableWorkstationList();
                    // "All" is inserted at index 0 only when the returned list lacks it, so it is
                    // never duplicated; an existing "All" entry keeps the position the service
                    // gave it.
                    if (!workstationList.Exists(x=>x.Key=="All"))
                    {
                        workstationList.Insert(0, new KeyValueModel() { Key = "All", Value = ResourceHelper.ToResourceString("全部") });
                    }
                    WorkstationList = workstationList;
                    SelectedWorkstation = WorkstationList.FirstOrDefault();
                }
                catch (ApiException apiEx)
                {
                    // ApiException is caught first so it gets the API-specific dialog and, unlike
                    // other exceptions, is not written to the error log.
                    LantatoDialog.ShowApiMessage(apiEx);
                    return;
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowMessage(ex.Message);
                    //记录错误日志
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    return;
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }
        #region 属性与命令

        /// <summary>
        /// 退出返回command
        /// </summary>
        public ICommand BackCommand
        {
            // Each read of the property builds a new RelayCommand around the same handler; the
            // commands hold no state of their own.
            get { return new RelayCommand(OnBackCommand); }
        }
        /// <summary>
        /// 查询command
        /// </summary>
        public ICommand QueryCommand
        {
            get { return new RelayCommand(OnQueryCommand); }
        }
        /// <summary>
        /// 清除command
        /// </summary>
        public ICommand ClearCommand
        {
            get { return new RelayCommand(OnClearCommand); }
        }
        /// <summary>
        /// 订单重打印
        /// </summary>
        public ICommand ReprintReceiptCommand
        {
            get { return new RelayCommand<GoodOrderInfoModel>(OnReprintReceiptCommand, OnCanReprintReceiptCommand); }
        }

        /// <summary>
        /// 可以重打印的执行命令
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool OnCanReprintReceiptCommand(GoodOrderInfoModel arg)
        {
            // Reprinting is never disabled for any order, a null parameter included.
            return true;
        }

        /// <summary>
        /// 重打印
        /// </summary>
        /// <param name="obj"></param>
        private void OnReprintReceiptCommand(GoodOrderInfoModel obj)
        {
            // The new view model is asked to query the order by OrderId before it becomes the
            // dialog's DataContext; obj must not be null, since its OrderId is read directly.
            var vm = new ReprintReceiptOrderInfoViewModel();
            vm.QueryOrderInfo(obj.OrderId);
            var view = new ReprintReceiptOrderInfoView() { DataContext = vm };
            view.ShowStandardDialog();
        }

        /// <summary>
        /// 订单列表
        /// </summary>
        public List<GoodOrderInfoModel> GoodOrderInfoModelList
        {
            get { return _goodOrderInfoModelList; }
            set
            {
                // Lists are compared by reference, so assigning a new list raises the
                // notification, while adding to or removing from the current list does not.
                if (_goodOrderInfoModelList != value)
                {
                    _goodOrderInfoModelList = value;
                    RaisePropertyChanged(() => GoodOrderInfoModelList);
                }
            }
        }


        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo
        {
            get { return _orderNo; }
            set
            {
                if (_orderNo != value)
                {
                    _orderNo = value;
                    RaisePropertyChanged(() => OrderNo);
                }
            }
        }
        /// <summary>
        /// 最小支付金额
        /// </summary>
        public decimal MinPayAmount
        {
            get { return _minPayAmount; }
            set
            {
                if (_minPayAmount != value)
                {
                    _minPayAmount = value;
                    RaisePropertyChanged(() => MinPayAmount);
                }
            }
        }
        /// <summary>
        /// 最大支付金额
        /// </summary>
        public decimal MaxPayAmount
        {
            get { return _maxPayAmount; }
            set
            {
                if (_maxPayAmount != value)
                {
                    _maxPayAmount = value;
                    RaisePropertyChanged(() => MaxPayAmount);
                }
            }
        }
        /// <summary>
        /// 工作站清单
        /// </summary>
        public List<KeyValueModel> WorkstationList
        {
            get { return _workstationList; }
            set
            {
                if (_workstationList != value)
                {
                    _workstationList = value;
                    RaisePropertyChanged(() => WorkstationList);
                }
            }
        }
        /// <summary>
        /// 当前选中的工作站
        /// </summary>
        public KeyValueModel SelectedWorkstation
        {
            get { return _selectedWorkstation; }
            set
            {
                if (_selectedWorkstation != value)
                {
                    _selectedWorkstation = value;
                    RaisePropertyChanged(() => SelectedWorkstation);
                }
            }
        }
        #endregion

        #region search

        /// <summary>
        /// 返回上一级界面
        /// </summary>
        void OnBackCommand()
        {
            // Navigation is left to the main module, which is resolved from Container on each
            // call.
            Container.GetExportedValue<IMainModule>().GoBackView();
        }

        /// <summary>
        /// 查询
        /// </summary>
        void OnQueryCommand()
        {
            //获取订单信息
            IsBusy = true;
            // Runs like the constructor's load: IsBusy is cleared in finally, and when the call
            // throws, the previous GoodOrderInfoModelList is kept.
            Task.Factory.StartNew(() =>
            {
                // The "All" workstation goes to the service as an empty string and any other entry
                // as its Key; SelectedWorkstation must be set, or reading its Key throws and the
                // general catch below shows and logs the error.
                try
                {
                    // Math.Min/Max swap a reversed range, e.g. min 50 and max 10 query 10 to 50.
                    // A 0 maximum goes out as 0, the unset bound, so min 30 alone
                    // queries at least 30.
                    GoodOrderInfoModelList = Container.GetExportedValue<IDataService>().GetGoodsOrderInfoList(OrderNo,
                        MaxPayAmount == 0 ? MinPayAmount : Math.Min(MinPayAmount, MaxPayAmount), MaxPayAmount == 0 ? 0 : Math.Max(MinPayAmount, MaxPayAmount),
                        SelectedWorkstation.Key == "All" ? "" : SelectedWorkstation.Key);

                }
                catch (ApiException apiEx)
                {
                    LantatoDialog.ShowApiMessage(apiEx);
                    return;
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowMessage(ex.Message);
                    //记录错误日志
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    return;
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        /// <summary>
        /// 清除查询条件
        /// </summary>
        void OnClearCommand()
        {
            // Resets each criterion to its starting value, with OrderNo set to an empty string
            // rather than null, and drops the results; nothing is queried until QueryCommand runs
            // again.
            OrderNo = "";
            MinPayAmount = 0;
            MaxPayAmount = 0;
            // Stays null when the workstation list has not been loaded, for example after a failed
            // load.
            SelectedWorkstation = WorkstationList == null ? null : WorkstationList.FirstOrDefault();
            GoodOrderInfoModelList = null;
        }

        #endregion
    }
}
