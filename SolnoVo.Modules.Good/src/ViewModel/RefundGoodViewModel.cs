/*
 * Drives the refund search screen: it loads the workstation filter in the background, runs a paged
 * order search from the take number, pay-amount range and workstation, and appends further pages
 * on demand. Query and load-more share _isLoadingGoodOrder as a re-entry guard and
 * _goodOrderPageModel as the paging cursor, which each fetch replaces through the service call's
 * out argument. Service calls run on worker tasks and list changes go through the UI dispatcher;
 * errors are shown in a dialog, and non-API exceptions are also logged. Closing an order's detail
 * dialog by refund triggers a one-row re-fetch that patches that order's status in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SolnoVo.Contract;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Modules.Good.View;

namespace SolnoVo.Modules.Good.ViewModel
{

    public class RefundGoodViewModel : LantatoViewModelBase
    {
        private string _takeNo;
        private string _minPayAmount;
        private string _maxPayAmount;
        private List<KeyValueModel> _workstationList;
        private KeyValueModel _selectedWorkstation;
        private ObservableCollection<GoodOrderInfoModel> _goodOrderInfoModelList;
        /// <summary>
        /// Paging result of the latest query or load-more. CurrentPage picks the next page to
        /// fetch, and TotalCount tells load-more when the list is complete; it stays null until a
        /// fetch sets it.
        /// </summary>
        private PageModel _goodOrderPageModel;
        /// <summary>
        /// Set before a query or load-more task starts and cleared in its finally block, so a
        /// second click while a page is in flight is ignored instead of racing on the shared list
        /// and page model.
        /// </summary>
        private Boolean _isLoadingGoodOrder;

        public ObservableCollection<GoodOrderInfoModel> GoodOrderInfoModelList {
            get { return _goodOrderInfoModelList; }
            set {
                if( _goodOrderInfoModelList != value ) {
                    _goodOrderInfoModelList = value;
                    RaisePropertyChanged( () => GoodOrderInfoModelList );
                }
            }
        }

        public String TakeNo {
            get { return _takeNo; }
            set {
                if( _takeNo != value ) {
                    _takeNo = value;
                    RaisePropertyChanged( () => TakeNo );
                }
            }
        }
        public String MinPayAmount {
            get { return _minPayAmount; }
            set {
                if( _minPayAmount != value ) {
                    _minPayAmount = value;
                    RaisePropertyChanged( () => MinPayAmount );
                }
            }
        }
        public String MaxPayAmount {
            get { return _maxPayAmount; }
            set {
                if( _maxPayAmount != value ) {
                    _maxPayAmount = value;
                    RaisePropertyChanged( () => MaxPayAmount );
                }
            }
        }

        public List<KeyValueModel> WorkstationList {
            get { return _workstationList; }
            set {
                if( _workstationList != value ) {
                    _workstationList = value;
                    RaisePropertyChanged( () => WorkstationList );
                }
            }
        }

        public KeyValueModel SelectedWorkstation {
            get { return _selectedWorkstation; }
            set {
                if( _selectedWorkstation != value ) {
                    _selectedWorkstation = value;
                    RaisePropertyChanged( () => SelectedWorkstation );
                }
            }
        }

        /// <summary>
        /// IsBusy stays set until the background workstation load finishes or fails. The order list
        /// starts empty so bindings and AddRange always have a collection.
        /// </summary>
        public RefundGoodViewModel() {
            IsBusy = true;
            GoodOrderInfoModelList = new ObservableCollection<GoodOrderInfoModel>();

            Task.Factory.StartNew( () => {
                try {
                    var workstationList = Global.Container.GetExportedValue<IDataService>().GetAvaliableWorkstationList();
                    // An "All" entry is inserted at index 0 only when the service list lacks one,
                    // so the list never holds two, and an inserted one lands first where
                    // SelectedWorkstation's default picks it up.
                    if( !workstationList.Exists( x => x.Key == "All" ) ) {
                        workstationList.Insert( 0, new KeyValueModel { Key = "All", Value = ResourceHelper.ToResourceString( "全部" ) } );
                    }
                    WorkstationList = workstationList;
                    SelectedWorkstation = WorkstationList.FirstOrDefault();
                } catch( ApiException apiException ) {
                    LantatoDialog.ShowApiMessage( apiException );
                } catch( Exception e ) {
                    LantatoDialog.ShowExceptionMessage( e );
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog( e );
                } finally {
                    IsBusy = false;
                }
            } );
        }

        /// <summary>
        /// Each getter returns a new RelayCommand with no can-execute check, so busy and re-entry
        /// checks live in the handlers.
        /// </summary>
        public ICommand BackCommand {
            get { return new RelayCommand( OnBackCommand ); }
        }
        public ICommand QueryCommand {
            get { return new RelayCommand( OnQueryCommand ); }
        }
        public ICommand ClearCommand {
            get { return new RelayCommand( OnClearCommand ); }
        }

        public ICommand OrderDetailInfoCommand {
            get { return new RelayCommand<GoodOrderInfoModel>( OnOrderDetailInfoCommand ); }
        }

        public ICommand GoodOrderInfoLoadMoreCommand {
            get { return new RelayCommand( OnGoodOrderInfoLoadMore ); }
        }

        /// <summary>
        /// Shows the refund detail dialog for the clicked row and, once ShowStandardDialog returns,
        /// re-fetches that order only when the dialog reports it was closed by a refund.
        /// </summary>
        private void OnOrderDetailInfoCommand( GoodOrderInfoModel order ) {
            var vm = new RefundGoodOrderInfoViewModel( order );
            var view = new RefundGoodOrderInfoView() { DataContext = vm };
            view.ShowStandardDialog();
            if( vm.IsClosedByRefund ) {
                RefreshOrder( order );
            }
        }

        private void OnBackCommand() {
            Global.Container.GetExportedValue<IMainModule>().GoBackView();
        }
        /// <summary>
        /// Starts a fresh search from page 1. The list is cleared before the task starts, so rows
        /// from an earlier search or load-more never mix with the new ones.
        /// </summary>
        private void OnQueryCommand() {
            if( _isLoadingGoodOrder ) return;
            GoodOrderInfoModelList.Clear();
            if( _goodOrderPageModel != null && GoodOrderInfoModelList.Count >= _goodOrderPageModel.TotalCount && _goodOrderPageModel.TotalCount > 0 ) {
                return;
            }
            IsBusy = true;
            _isLoadingGoodOrder = true;
            Task.Factory.StartNew( () => {
                try {
                    var minPayAmount = (decimal)0;
                    var maxPayAmount = (decimal)0;
                    // An empty or unparsable amount leaves its value at 0; a blank maximum goes out
                    // as 0, so min "30" alone queries at least 30.
                    Decimal.TryParse( MinPayAmount, out minPayAmount );
                    Decimal.TryParse( MaxPayAmount, out maxPayAmount );
                    // Range handling, traced: min "50" and max "30" send 30 to 50, and both blank
                    // send 0 and 0. "All" goes out as an empty workstation key. A null
                    // SelectedWorkstation, as after a failed workstation load, throws here and
                    // lands in the generic exception handler.
                    var goodOrderInfoModelList = Global.Container.GetExportedValue<IDataService>().GetGoodsOrderInfoList(
                        TakeNo,
                        maxPayAmount == 0 ? minPayAmount : Math.Min( minPayAmount, maxPayAmount ),
                        maxPayAmount == 0 ? 0 : Math.Max( minPayAmount, maxPayAmount ),
                        SelectedWorkstation.Key == "All" ? "" : SelectedWorkstation.Key,
                        1,
                        20, out _goodOrderPageModel );

                    // Rows within this page are ordered newest sale time first. When nothing
                    // matches, a not-found message is shown, and the return still runs finally, so
                    // IsBusy and the loading flag are cleared.
                    if( goodOrderInfoModelList.IsNotNullOrEmpty() ) {
                        // The collection is bound to the view, so it is changed only on the UI
                        // dispatcher, never on this worker thread.
                        DispatcherHelper.UIDispatcher.Invoke( () => {
                            GoodOrderInfoModelList.AddRange(
                                goodOrderInfoModelList.OrderByDescending( x => x.GmtSell ).ToList() );
                        } );
                    } else {
                        LantatoDialog.ShowMessage( ResourceHelper.ToResourceString("找不到订单") );
                        return;
                    }

                } catch( ApiException apiException ) {
                    LantatoDialog.ShowApiMessage( apiException );
                } catch( Exception e ) {
                    LantatoDialog.ShowExceptionMessage( e );
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog( e );
                } finally {
                    _isLoadingGoodOrder = false;
                    IsBusy = false;
                }
            } );
        }

        /// <summary>
        /// Appends the next page of the current search. The guard stops once the list holds
        /// TotalCount items; with no earlier search the page model is null and page 1 is fetched.
        /// </summary>
        private void OnGoodOrderInfoLoadMore() {
            if( _isLoadingGoodOrder ) return;
            if( _goodOrderPageModel != null && GoodOrderInfoModelList.Count >= _goodOrderPageModel.TotalCount ) {
                return;
            }
            _isLoadingGoodOrder = true;
            Task.Factory.StartNew( () => {
                try {
                    var minPayAmount = (decimal)0;
                    var maxPayAmount = (decimal)0;
                    Decimal.TryParse( MinPayAmount, out minPayAmount );
                    Decimal.TryParse( MaxPayAmount, out maxPayAmount );

                    // Example: after a first query returned page 1 of 45 orders, this asks for
                    // page 2 (list reaches 40), then page 3 (45), after which the count check
                    // above stops further calls.
                    var pageIndex = _goodOrderPageModel == null ? 1 : _goodOrderPageModel.CurrentPage + 1;

                    // The filters are read again here, so edits made to the search fields since
                    // the last query apply to this page.
                    var goodOrderInfoModelList = Global.Container.GetExportedValue<IDataService>().GetGoodsOrderInfoList(
                        TakeNo,
                            maxPayAmount == 0 ? minPayAmount : Math.Min( minPayAmount, maxPayAmount ),
                            maxPayAmount == 0 ? 0 : Math.Max( minPayAmount, maxPayAmount ),
                            SelectedWorkstation.Key == "All" ? "" : SelectedWorkstation.Key,
                            pageIndex,
                            20, out _goodOrderPageModel );

                    DispatcherHelper.UIDispatcher.Invoke( () => {
                        // Rows are appended in the order the service returns them, without the
                        // GmtSell sort applied to the first page.
                        GoodOrderInfoModelList.AddRange( goodOrderInfoModelList );
                    } );
                } catch( ApiException apiException ) {
                    LantatoDialog.ShowApiMessage( apiException );
                } catch( Exception e ) {
                    LantatoDialog.ShowExceptionMessage( e );
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog( e );
                } finally {
                    _isLoadingGoodOrder = false;
                    IsBusy = false;
                }
            } );
        }

        /// <summary>
        /// Resets the filters and empties the list. The workstation falls back to the first entry,
        /// which is "All" when the constructor inserted it.
        /// </summary>
        private void OnClearCommand() {
            TakeNo = "";
            MinPayAmount = "";
            MaxPayAmount = "";
            SelectedWorkstation = WorkstationList.FirstOrDefault();
            GoodOrderInfoModelList.Clear();
        }

        /// <summary>
        /// Re-reads one order after a refund and copies its Status and OrderStatus onto the
        /// existing row object, so the row stays in place without rerunning the search.
        /// </summary>
        private void RefreshOrder( GoodOrderInfoModel order ) {
            IsBusy = true;

            Task.Factory.StartNew( () => {
                try {
                    PageModel pageModel;
                    // The order id goes in the take-number argument, with no amount or workstation
                    // filter and a page size of 1. A local page model keeps this lookup from
                    // overwriting the search's paging state.
                    var list = Global.Container.GetExportedValue<IDataService>().GetGoodsOrderInfoList( order.OrderId, 0, 0, "", 1, 1, out pageModel );
                    // If the lookup finds nothing, the row keeps its old status.
                    if( list.IsNotNullOrEmpty() ) {
                        order.Status = list[ 0 ].Status;
                        order.OrderStatus = list[ 0 ].OrderStatus;
                    }
                } catch( ApiException apiException ) {
                    LantatoDialog.ShowApiMessage( apiException );
                } catch( Exception e ) {
                    LantatoDialog.ShowExceptionMessage( e );
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog( e );
                } finally {
                    IsBusy = false;
                }
            } );
        }
    }
}
