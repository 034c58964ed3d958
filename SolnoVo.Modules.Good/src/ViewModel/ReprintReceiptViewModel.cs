/*
 * Backs a screen for finding past goods orders and reprinting their receipts. The constructor
 * loads the workstation filter on a background task, puts an "All" entry at the front and selects
 * the first entry. A query reads the order number, amount range and workstation, and fetches page
 * 1 of 20 orders through the data service into the bound list. Load more then fetches the next
 * page, using the paging model that the previous call returned. Both fetches share
 * _isLoadingGoodOrder, so a request made while one is running is ignored, and reprint opens a
 * dialog for the chosen order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract;
using SolnoVo.Infrastructure.Extensions;
using System.Threading.Tasks;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Modules.Good.View;

namespace SolnoVo.Modules.Good.ViewModel
{
    class ReprintReceiptViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Filter values bound to the search inputs. The two amounts stay as text and are parsed
        /// only when a fetch runs, with text that doesn't parse counting as 0.
        /// </summary>
        private string _orderNo;
        private string _minPayAmount;
        private string _maxPayAmount;

        /// <summary>
        /// Workstation options for the filter, null until the constructor's task assigns them, with
        /// the "All" entry at index 0 once loading succeeds.
        /// </summary>
        private List<KeyValueModel> _workstationList;
        private KeyValueModel _selectedWorkstation;

        private ObservableCollection<GoodOrderInfoModel> _goodOrderInfoModelList;

        /// <summary>
        /// Paging data returned by the last fetch, null before any query; it decides the next page
        /// index and when load more stops.
        /// </summary>
        private PageModel _goodOrderPageModel;
        /// <summary>
        /// True while a query or load-more task runs; both entry points return early while it is
        /// set, and each task's finally clears it.
        /// </summary>
        private bool _isLoadingGoodOrder;

        public ReprintReceiptViewModel()
        {
           
            GoodOrderInfoModelList = new ObservableCollection<GoodOrderInfoModel>();
            // Keeps the view busy until the workstation list arrives; the finally clears it
            // whether loading succeeded or threw.
            IsBusy = true;
            Task.Factory.StartNew(delegate
            {
                try
                {
                    //加载可用工作站列表
                    var results = Global.Container.GetExportedValue<IDataService>().GetAvaliableWorkstationList();
                    // "All" is inserted only if the service didn't already return it, so it
                    // appears once; the fetches later send its key as an empty workstation filter.
                    if (!results.Exists(x => x.Key == "All"))
                    {
                        results.Insert(0, new KeyValueModel { Key = "All", Value = ResourceHelper.ToResourceString("全部") });
                    }
                    WorkstationList = results;
                    // After the insert above, the first entry is "All", so no workstation filter
                    // applies by default.
                    SelectedWorkstation = WorkstationList.FirstOrDefault();


                }
                catch (ApiException apiException)
                {
                    // API errors show the service's message; any other exception shows a dialog
                    // and is written to the system error log. Either way the list stays unset.
                    LantatoDialog.ShowApiMessage(apiException);
                    return;
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    return;
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        #region 数据绑定
        /// <summary>
        /// 返回
        /// </summary>
        public ICommand BackCommand
        {
            // Each getter builds a new RelayCommand on every read; the commands hold no state of
            // their own.
            get { return new RelayCommand(OnBackCommand); }
        }
        /// <summary>
        /// 查询
        /// </summary>
        public ICommand QueryCommand
        {
            get { return new RelayCommand(OnQueryCommand); }
        }
        /// <summary>
        /// 清除
        /// </summary>
        public ICommand ClearCommand
        {
            get { return new RelayCommand(OnClearCommand); }
        }
        /// <summary>
        /// 补打小票
        /// </summary>
        public ICommand ReprintReceiptCommand
        {
            // The command parameter is the order row to reprint; the can-execute check always
            // allows it.
            get { return new RelayCommand<GoodOrderInfoModel>(OnReprintReceiptCommand, OnCanReprintReceiptCommand); }
        }
        /// <summary>
        /// 加载更多
        /// </summary>
        public ICommand GoodOrderInfoLoadMoreCommand
        {
            get { return new RelayCommand(OnGoodOrderInfoLoadMore); }
        }
        #endregion

        #region 方法
      
        /// <summary>
        /// 加载更多,加载下一页数据
        /// </summary>
        private void OnGoodOrderInfoLoadMore()
        {
            // A second trigger while a fetch is running is dropped rather than queued.
            if (_isLoadingGoodOrder)
            {
                return;
            }
            if (_goodOrderPageModel != null)
            {
                // Stops once every row the server reported is in the list, e.g. 40 rows loaded
                // with TotalCount 40. A TotalCount of 0 doesn't stop it, so a reply without a
                // total still allows another page.
                if (GoodOrderInfoModelList.Count >= _goodOrderPageModel.TotalCount && _goodOrderPageModel.TotalCount > 0)
                {
                    return;
                }
            }
            // Set on the calling thread before the task starts, so a trigger arriving before the
            // task begins is already ignored.
            _isLoadingGoodOrder = true;
            Task.Factory.StartNew(delegate
            {
                try
                {
                    var minAmount = 0M;
                    // TryParse leaves 0 on empty or invalid text, so a blank box means that bound
                    // is unused.
                    decimal.TryParse(MinPayAmount, out minAmount);
                    var maxAmount = 0M;
                    decimal.TryParse(MaxPayAmount, out maxAmount);
                    // Page 1 if nothing has been fetched yet, otherwise the page after the last
                    // one returned; e.g. after page 2 this requests page 3.
                    var pageIndex = _goodOrderPageModel == null ? 1 : _goodOrderPageModel.CurrentPage + 1;
                    // Min and Max put the bounds in order, so 50 and 10 give 10..50, and an empty
                    // max with min 30 goes out as 30 and 0, at least 30. The out argument replaces
                    // _goodOrderPageModel with this response's paging, which sets the next page index.
                    List<GoodOrderInfoModel> goodOrderInfoModelList = Global.Container.GetExportedValue<IDataService>().GetGoodsOrderInfoList(OrderNo, maxAmount == 0 ? minAmount : Math.Min(minAmount, maxAmount), maxAmount == 0 ? 0 : Math.Max(minAmount, maxAmount), SelectedWorkstation.Key == "All" ? "" : SelectedWorkstation.Key, pageIndex, 20, out _goodOrderPageModel);
                    // The fetch runs on a worker thread, so the bound collection is changed
                    // through the UI dispatcher; new rows are appended after the ones already
                    // shown.
                    DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                    {
                        GoodOrderInfoModelList.AddRange(goodOrderInfoModelList);
                    }));

                }
                catch (ApiException apiException)
                {
                    LantatoDialog.ShowApiMessage(apiException);
                    return;
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    return;
                }
                finally
                {
                    // Clearing the flag in finally lets queries run again even after a fetch
                    // threw.
                    _isLoadingGoodOrder = false;
                    IsBusy = false;

                }
            });
        }

        /// <summary>
        /// 清除查询框数据
        /// </summary>
        private void OnClearCommand()
        {
            // Resets the filters and reselects the first workstation ("All" once loaded). A new
            // empty collection replaces the list, while the paging model is kept until the next
            // query overwrites it.
            OrderNo = "";
            MinPayAmount = "";
            MaxPayAmount = "";
            SelectedWorkstation = WorkstationList == null ? null : WorkstationList.FirstOrDefault();
            GoodOrderInfoModelList = new ObservableCollection<GoodOrderInfoModel>();
        }

        private bool OnCanReprintReceiptCommand(GoodOrderInfoModel arg)
        {
            return true;
        }
        /// <summary>
        /// 补打小票
        /// </summary>
        /// <param name="order"></param>
        private void OnReprintReceiptCommand(GoodOrderInfoModel order)
        {
            // The order's details are requested before the dialog opens, and the dialog uses this
            // view model as its data context.
            ReprintReceiptOrderInfoViewModel viewModel = new ReprintReceiptOrderInfoViewModel();
            viewModel.QueryOrderInfo(order.OrderId);

            ReprintReceiptOrderInfoView window = new ReprintReceiptOrderInfoView { DataContext = viewModel };
            window.ShowStandardDialog();
        }
        private void OnBackCommand()
        {
            // Navigation back is delegated to the main module, which owns the view history.
            Global.Container.GetExportedValue<IMainModule>().GoBackView();

        }
        private void OnQueryCommand()
        {
            // A query is ignored while a fetch is running, so it can't interleave with a load-more
            // page.
            if (_isLoadingGoodOrder)
            {
                return;
            }
            // Existing rows are removed before fetching, so a query replaces the results instead
            // of adding to them.
            GoodOrderInfoModelList.Clear();
            if (_goodOrderPageModel != null)
            {
                if (GoodOrderInfoModelList.Count >= _goodOrderPageModel.TotalCount && _goodOrderPageModel.TotalCount > 0)
                {
                    return;
                }
            }
            // IsBusy marks the view busy only for a query; the finally of either fetch clears it.
            IsBusy = true;
            _isLoadingGoodOrder = true;
            Task.Factory.StartNew(delegate
            {
                try
                {
                    var minAmount = 0M;
                    decimal.TryParse(MinPayAmount, out minAmount);
                    var maxAmount = 0M;
                    decimal.TryParse(MaxPayAmount, out maxAmount);
                    // A new query always starts at page 1 and overwrites _goodOrderPageModel, so
                    // "load more" then continues from this query.
                    List<GoodOrderInfoModel> goodOrderInfoModelList = Global.Container.GetExportedValue<IDataService>().GetGoodsOrderInfoList(OrderNo, maxAmount == 0 ? minAmount : Math.Min(minAmount, maxAmount), maxAmount == 0 ? 0 : Math.Max(minAmount, maxAmount), SelectedWorkstation.Key == "All" ? "" : SelectedWorkstation.Key, 1, 20, out _goodOrderPageModel);
                    // Only this first page is reordered newest first by GmtSell; pages added by
                    // load more keep the order the service returned.
                    if (goodOrderInfoModelList.IsNotNullOrEmpty())
                    {

                        DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                        {
                            GoodOrderInfoModelList.AddRange(goodOrderInfoModelList.OrderByDescending(x => x.GmtSell).ToList());
                        }));

                    }
                    else
                    {
                        // With no rows, the list is replaced by an empty collection and a "not
                        // found" message is shown.
                        GoodOrderInfoModelList = new ObservableCollection<GoodOrderInfoModel>();
                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("找不到订单"), "", MessageBoxButton.OK);
                    }
                }
                catch (ApiException apiException)
                {
                    LantatoDialog.ShowApiMessage(apiException);
                    return;
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    return;
                }
                finally
                {
                    _isLoadingGoodOrder = false;
                    IsBusy = false;

                }
            });
        }
       

        #endregion

        #region 属性绑定

        /// <summary>
        /// 订单信息
        /// </summary>
        public ObservableCollection<GoodOrderInfoModel> GoodOrderInfoModelList
        {
            get { return _goodOrderInfoModelList; }
            set
            {
                // The view is notified only when a different collection instance is assigned. That
                // is why clearing assigns a new collection; adds and removes inside one collection
                // are reported by ObservableCollection itself.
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
        /// 消费金额起
        /// </summary>
        public string MinPayAmount
        {
            get { return _minPayAmount; }
            set
            {
                // Kept as raw text; the fetch methods parse it and combine it with MaxPayAmount
                // into an ordered range.
                if (_minPayAmount != value)
                {
                    _minPayAmount = value;
                    RaisePropertyChanged(() => MinPayAmount);
                }
            }
        }
        /// <summary>
        /// 消费金额至
        /// </summary>
        public string MaxPayAmount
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
        /// 可用工作站列表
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
        /// 选中的工作站
        /// </summary>
        public KeyValueModel SelectedWorkstation {
            get
            {
                return _selectedWorkstation;
            }

            set
            {
                if(_selectedWorkstation != value)
                {
                    _selectedWorkstation = value;
                    RaisePropertyChanged(() => SelectedWorkstation);
                }
            }
        }
        #endregion
    }
}
