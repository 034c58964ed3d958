/*
 * Backs the pickup screen: the user enters a pickup code, a background query loads the order, and
 * a localized status text is derived from the first goods item. The pickup command is enabled only
 * when that text equals the "待取货" resource string, so a successful query is the required step
 * before picking. Picking sends the order id with a fresh GUID string to the data service, then
 * re-runs the query with the order's own pickup code to refresh the status. Each background task
 * sets IsBusy first and clears it in a finally block. Setting GoodOrderInfoModel asks WPF to
 * re-evaluate every command's CanExecute on the UI dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SolnoVo.Contract;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using System.Threading.Tasks;
using SolnoVo.Contract.CustomException;
using System.Linq;
namespace SolnoVo.Modules.Good.ViewModel
{
    /// <summary>
    /// Logic for PickGoodView.xaml
    /// </summary>
    public class PickGoodViewModel : LantatoViewModelBase
    {

        #region 变量

        /// <summary>
        /// The loaded order; null until a query returns one and again after Clear.
        /// </summary>
        private GoodOrderInfoModel _goodOrderInfoModel;

        private string _takeNo;

        /// <summary>
        /// Localized status text; the pickup command compares against it, so it doubles as the
        /// enable flag.
        /// </summary>
        private string _orderStatus;

        #endregion

        #region 属性

        /// <summary>
        /// 返回Command
        /// </summary>
        public ICommand BackCommand
        {
            get
            {
                // A new RelayCommand is created on each read of the property.
                return new RelayCommand(OnBackCommand);
            }
        }

        /// <summary>
        /// 查询Command
        /// </summary>
        public ICommand QueryCommand
        {
            get
            {
                // The string command parameter is passed on to OnQueryCommand as the pickup code.
                return new RelayCommand<string>(OnQueryCommand, OnCanQueryCommand);
            }
        }

        /// <summary>
        /// 清除Command
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                return new RelayCommand(OnClearCommand, OnCanClearCommand);
            }
        }

        /// <summary>
        /// 取货Command
        /// </summary>
        public ICommand PickGoodCommand
        {
            get
            {
                return new RelayCommand(OnPickGoodCommand, OnCanPickGoodCommand);
            }
        }

        #endregion

        #region 属性

        /// <summary>
        /// 取货码
        /// </summary>
        public string TakeNo
        {
            get
            {
                return _takeNo;
            }
            set
            {
                if (_takeNo != value)
                {
                    _takeNo = value;
                    RaisePropertyChanged(() => TakeNo);
                }
            }
        }

        /// <summary>
        /// 订单状态
        /// </summary>
        public string OrderStatus
        {
            get
            {
                return _orderStatus;
            }
            set
            {
                if (_orderStatus != value)
                {
                    _orderStatus = value;
                    RaisePropertyChanged(() => OrderStatus);
                }
            }
        }

        /// <summary>
        /// 订单信息
        /// </summary>
        public GoodOrderInfoModel GoodOrderInfoModel
        {
            get
            {
                return _goodOrderInfoModel;
            }
            set
            {
                if (_goodOrderInfoModel != value)
                {
                    _goodOrderInfoModel = value;
                    RaisePropertyChanged(() => GoodOrderInfoModel);
                    // The setter can run on a background task, so the requery is marshaled to the
                    // UI dispatcher; without it Clear and Pick would keep stale enabled states
                    // after a query.
                    DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                    {
                        CommandManager.InvalidateRequerySuggested();//刷新ICommand
                    }));
                }
            }
        }
        #endregion

        #region 透明层事件处理
        private void OnBackCommand()
        {
            Global.Container.GetExportedValue<IMainModule>().GoBackView();
        }



        /// <summary>
        /// The argument is ignored; only a non-blank TakeNo enables the query.
        /// </summary>
        private bool OnCanQueryCommand(string str)
        {
            return !string.IsNullOrWhiteSpace(TakeNo);
        }
        /// <summary>
        /// A blank pickupCode falls back to TakeNo; for example, a view passing null queries with
        /// the typed code, while OnPickGoodCommand passes the order's PickupCode.
        /// </summary>
        private void OnQueryCommand(string pickupCode)
        {
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {

                    GoodOrderInfoModel = Global.Container.
                        GetExportedValue<IDataService>().GetGoodsOrderInfo(string.IsNullOrWhiteSpace(pickupCode) ? TakeNo : pickupCode);
                    if (GoodOrderInfoModel != null)
                    {
                        // Reset first so a previous order's status does not survive when the new
                        // order has no goods or an unlisted status.
                        OrderStatus = null;
                        if (GoodOrderInfoModel.GoodsList != null && GoodOrderInfoModel.GoodsList.Count > 0)
                        {
                            // Only the first goods item decides the status of the whole order.
                            switch (GoodOrderInfoModel.GoodsList.First().GoodsStatus)
                            {
                                case GoodsStatus.Init: OrderStatus = ResourceHelper.ToResourceString("初始"); break;
                                case GoodsStatus.OrderSucceed:
                                    OrderStatus = ResourceHelper.ToResourceString("下单成功");
                                    // The "下单成功" text set above is always overwritten here:
                                    // PickupStatus 1 gives "已取货", any other value gives "待取货",
                                    // which is the only status that enables picking.
                                    if (GoodOrderInfoModel.GoodsList.First().PickupStatus == 1)
                                    {
                                        OrderStatus = ResourceHelper.ToResourceString("已取货");
                                    }
                                    else
                                    {
                                        OrderStatus = ResourceHelper.ToResourceString("待取货");
                                    }
                                    break;
                                case GoodsStatus.OrderFail: OrderStatus = ResourceHelper.ToResourceString("下单失败"); break;
                                case GoodsStatus.Refund: OrderStatus = ResourceHelper.ToResourceString("已退货"); break;
                                // An unlisted status, a null GoodsList or an empty GoodsList
                                // leaves OrderStatus cleared.
                                default: break;
                            }

                        }

                    }
                    else
                    {
                        // No order found: the status is cleared, which disables picking.
                        OrderStatus = null;
                    }

                }
                catch (ApiException ex)
                {
                    // API errors are shown but not logged; the finally block still runs after this
                    // return.
                    LantatoDialog.ShowApiMessage(ex);
                    return;

                }
                catch (Exception ex)
                {
                    // Any other failure is both shown and written to the system error log.
                    LantatoDialog.ShowMessage(ex.Message);
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    return;

                }
                finally
                {
                    // Runs on every path, success or failure.
                    IsBusy = false;
                }
            });

        }
        private void OnClearCommand()
        {
            // All three are cleared; the GoodOrderInfoModel assignment triggers the command
            // requery, so Pick and Clear become disabled.
            TakeNo = null;
            OrderStatus = null;
            GoodOrderInfoModel = null;
        }

        private bool OnCanClearCommand()
        {
            // Clear stays available while there is typed input or a loaded order.
            return !string.IsNullOrWhiteSpace(TakeNo) || GoodOrderInfoModel != null;
        }

        private bool OnCanPickGoodCommand()
        {
            // The comparison uses the localized text, so it matches only when both sides resolve
            // through ResourceHelper to the same string.
            return OrderStatus == ResourceHelper.ToResourceString("待取货");
        }

        private void OnPickGoodCommand()
        {
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {

                    // The first argument is a new 32-character hex GUID string (format "N", no
                    // hyphens), generated again on each call.
                    Global.Container.
                        GetExportedValue<IDataService>().PickupGoods(Guid.NewGuid().ToString("N"), GoodOrderInfoModel.OrderId);
                    // Updates the local goods items to OrderSucceed; the re-query below then
                    // replaces GoodOrderInfoModel with whatever the data service returns.
                    GoodOrderInfoModel.GoodsList.ForEach(x => { x.GoodsStatus = GoodsStatus.OrderSucceed; });
                    // Re-queries by the order's PickupCode rather than TakeNo, so the refresh
                    // targets this order even if the text box was edited; it starts its own task
                    // and returns immediately.
                    OnQueryCommand(GoodOrderInfoModel.PickupCode);
                    // Shown as soon as the refresh has been started, not after it finishes; it is
                    // skipped if PickupGoods throws.
                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("取货成功"), LantatoDialogIcon.Success);
                }
                catch (ApiException ex)
                {
                    LantatoDialog.ShowApiMessage(ex);
                    return;

                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowMessage(ex.Message);
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    return;

                }
                finally
                {
                    IsBusy = false;
                }
            });
        }
        #endregion
    }
}
