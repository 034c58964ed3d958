/*
 * Backs the refund screen: a query by the typed pickup code loads the order on a background task,
 * and a localized status text is derived from the first goods item. Refund is enabled only for the
 * "待取货" or "已取货" texts, meaning orders whose first item is OrderSucceed. Refunding first shows a
 * confirmation dialog with the order's payment list and stops unless its Result is true. It then
 * sends a fresh GUID string, the order id and the summed payment amount to the data service, and
 * marks the status "已退货" locally. Here OrderStatus, not GoodOrderInfoModel, triggers the command
 * requery.
 */
using SolnoVo.Contract;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Modules.Good.View;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace SolnoVo.Modules.Good.ViewModel
{
    /// <summary>
    /// Logic for RefundGoodView.xaml
    /// </summary>
    public class RefundGoodViewModel : LantatoViewModelBase
    {
        #region 变量

        /// <summary>
        /// Loaded order; its PaymentList feeds both the confirmation dialog and the refund amount.
        /// </summary>
        private GoodOrderInfoModel _goodOrderInfoModel;

        private string _takeNo;

        /// <summary>
        /// Localized status text that the refund command's CanExecute compares against.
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
                return new RelayCommand(OnQueryCommand, OnCanQueryCommand);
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
        /// 退货Command
        /// </summary>
        public ICommand RefundGoodCommand
        {
            get
            {
                return new RelayCommand(OnRefundGoodCommand, OnCanRefundGoodCommand);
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
                    // Marshaled to the UI dispatcher because the status is set from background
                    // tasks; this is what enables or disables Refund after a query or a refund.
                    DispatcherHelper.UIDispatcher.Invoke(new Action(CommandManager.InvalidateRequerySuggested));//刷新ICommand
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
                    // Unlike OrderStatus, this setter forces no requery; in query and clear the
                    // nearby OrderStatus assignment does that, but only when the status text
                    // actually changes.
                    RaisePropertyChanged(() => GoodOrderInfoModel);

                }
            }
        }
        #endregion

        #region 事件
        private bool OnCanClearCommand()
        {
            return !string.IsNullOrWhiteSpace(TakeNo) || GoodOrderInfoModel != null;

        }
        /// <summary>
        /// Enabled only while TakeNo has non-whitespace text.
        /// </summary>
        private bool OnCanQueryCommand()
        {
            return !string.IsNullOrWhiteSpace(TakeNo);
        }
        private void OnBackCommand()
        {
            Global.Container.GetExportedValue<IMainModule>().GoBackView();
        }
        /// <summary>
        /// Always queries with TakeNo, read on the background thread; there is no command parameter
        /// here.
        /// </summary>
        private void OnQueryCommand()
        {
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {

                    GoodOrderInfoModel = Global.Container.
                        GetExportedValue<IDataService>().GetGoodsOrderInfo(TakeNo);
                    if (GoodOrderInfoModel != null)
                    {
                        // Reset so a previous status does not carry over when the new order has no
                        // goods.
                        OrderStatus = null;
                        if (GoodOrderInfoModel.GoodsList != null && GoodOrderInfoModel.GoodsList.Count > 0)
                        {
                            // Only the first goods item decides the order's status.
                            switch (GoodOrderInfoModel.GoodsList.First().GoodsStatus)
                            {
                                case GoodsStatus.Init: OrderStatus = ResourceHelper.ToResourceString("初始"); break;
                                case GoodsStatus.OrderSucceed:
                                    OrderStatus = ResourceHelper.ToResourceString("下单成功");
                                    // The "下单成功" text is always replaced: PickupStatus 1 gives
                                    // "已取货", anything else "待取货"; both enable Refund.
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
                                // An unlisted status or an empty goods list leaves OrderStatus
                                // cleared.
                                default: break;
                            }
                        }

                    }
                    else
                    {
                        // No order found: clearing the status disables Refund.
                        OrderStatus = null;
                    }

                }
                catch (ApiException ex)
                {
                    // API errors are shown without logging; finally still runs.
                    LantatoDialog.ShowApiMessage(ex);
                    return;

                }
                catch (Exception ex)
                {
                    // Other failures are shown and written to the system error log.
                    LantatoDialog.ShowMessage(ex.Message);
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    return;

                }
                finally
                {
                    // IsBusy is cleared on every path.
                    IsBusy = false;
                }
            });

        }
        private void OnClearCommand()
        {
            // OrderStatus is cleared last, so its requery runs after TakeNo and the order are
            // already null, and Clear and Refund both re-evaluate as disabled.
            TakeNo = null;
            GoodOrderInfoModel = null;
            OrderStatus = null;
        }

        private bool OnCanRefundGoodCommand()
        {
            // Refund covers OrderSucceed orders whether or not the goods were picked up; Init,
            // OrderFail and Refund states keep it disabled.
            return OrderStatus == ResourceHelper.ToResourceString("待取货") ||
                OrderStatus == ResourceHelper.ToResourceString("已取货") ;
        }

        private void OnRefundGoodCommand()
        {
            // The confirmation runs on the calling UI thread, before IsBusy is set and before any
            // data-service call.
            var view = new RefundGoodConfirmView();
            var model = new RefundGoodConfirmViewModel();
            // The order's PaymentList is handed to the dialog as-is.
            model.PaymentWays = GoodOrderInfoModel.PaymentList;
            view.DataContext = model;

            view.ShowStandardDialog();
            // Result is read as soon as ShowStandardDialog returns; its default false, meaning the
            // dialog was not confirmed, cancels the refund.
            if (model.Result == false)
            {
                return;
            }
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {

                    // The amount is the sum of PayAmount over PaymentList; for example, payments
                    // of 30 and 20 refund 50. A null PaymentList makes Sum throw, which the
                    // general catch below shows and logs.
                    Global.Container.
                        GetExportedValue<IDataService>().RefundGoods(Guid.NewGuid().ToString("N"), GoodOrderInfoModel.OrderId,
                        GoodOrderInfoModel.PaymentList.Sum(x => x.PayAmount));
                    // Status is updated locally instead of re-querying; its setter triggers the
                    // requery that disables Refund.
                    OrderStatus  =ResourceHelper.ToResourceString("已退货");
            
                    // Reached only if RefundGoods returned without throwing.
                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString( "退货成功"), LantatoDialogIcon.Success);
                }
                catch (ApiException ex)
                {
                    // API errors are shown and the status stays unchanged.
                    LantatoDialog.ShowApiMessage(ex);
                    return;

                }
                catch (Exception ex)
                {
                    // Other errors are shown and logged; the status stays unchanged.
                    LantatoDialog.ShowMessage(ex.Message);
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    return;

                }
                finally
                {
                    // IsBusy is cleared on every path.
                    IsBusy = false;
                }
            });
        }
        #endregion
    }
}
