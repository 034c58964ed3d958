/*
 * Runs the goods pickup screen, where an order is looked up by take number or pickup code and then
 * marked as picked up. The query runs on a background task and fills GoodOrderInfoModel and a
 * localized OrderStatus text. PickGoodCommand is enabled only while OrderStatus equals the
 * awaiting-pickup resource string, so a successful query must come first. Picking calls
 * PickupGoods, marks the goods as picked, prints receipts when print settings ask for them, and
 * then clears the screen. Both background operations set IsBusy while they run and report API
 * errors and other exceptions through dialogs.
 */
using SolnoVo.Contract;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Infrastructure;
using SolnoVo.Infrastructure.Assist;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace SolnoVo.Modules.Good.ViewModel
{
    public class PickGoodViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Hidden until a queried order's first item has ThirdGoodsStatus 1.
        /// </summary>
        private Visibility _thirdPickVisibility = Visibility.Collapsed;


        public ICommand BackCommand
        {
            get
            {
                return new RelayCommand(OnBackCommand);
            }
        }

        private void OnBackCommand()
        {
            Container.GetExportedValue<IMainModule>().GoBackView();
        }

        public ICommand QueryCommand
        {
            get
            {
                // The command parameter is not used by CanExecute, which only needs TakeNo to be
                // non-blank.
                return new RelayCommand<string>(OnQueryCommand, OnCanQueryCommand);
            }
        }

        public ICommand ClearCommand
        {
            get { return new RelayCommand(OnClearCommand, OnCanClearCommand); }
        }

        public ICommand PickGoodCommand
        {
            get { return new RelayCommand(OnPickGoodCommand, OnCanPickGoodCommand); }
        }

        private string _takeNo;
        public string TakeNo
        {
            get { return _takeNo; }
            set
            {
                if (_takeNo != value)
                {
                    _takeNo = value;
                    this.RaisePropertyChanged(() => this.TakeNo);
                }
            }
        }

        /// <summary>
        /// The setter invalidates commands on the UI dispatcher, because PickGoodCommand depends on
        /// this value and the value is set from background tasks.
        /// </summary>
        private string _orderStatus;
        public string OrderStatus
        {
            get { return _orderStatus; }
            set
            {
                if (_orderStatus != value)
                {
                    _orderStatus = value;
                    this.RaisePropertyChanged(() => this.OrderStatus);
                    DispatcherHelper.UIDispatcher.Invoke(new Action(CommandManager.InvalidateRequerySuggested));
                }
            }
        }

        private GoodOrderInfoModel _goodOrderInfoModel;
        public GoodOrderInfoModel GoodOrderInfoModel
        {
            get { return _goodOrderInfoModel; }
            set
            {
                if (_goodOrderInfoModel != value)
                {
                    _goodOrderInfoModel = value;
                    this.RaisePropertyChanged(() => this.GoodOrderInfoModel);
                }
            }
        }

        public Visibility ThirdPickVisibility
        {
            get { return _thirdPickVisibility; }
            set
            {
                if (_thirdPickVisibility!=value)
                {
                    _thirdPickVisibility = value;
                    this.RaisePropertyChanged(()=>this.ThirdPickVisibility);
                }
            }
        }

        private bool OnCanQueryCommand(string str)
        {
            return !string.IsNullOrWhiteSpace(TakeNo);
        }

        /// <summary>
        /// A non-blank pickupCode argument is used instead of TakeNo for the lookup.
        /// </summary>
        private void OnQueryCommand(string pickupCode)
        {
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Set from the worker thread; later steps read the property back rather than a
                    // local copy.
                    GoodOrderInfoModel = Container.GetExportedValue<IDataService>().GetGoodsOrderInfo(string.IsNullOrWhiteSpace(pickupCode) ? TakeNo : pickupCode);
                    if (GoodOrderInfoModel!=null)
                    {
                        if (GoodOrderInfoModel.Status == Contract.Models.Pay.OrderStatus.ORDER_SUCCESS)
                        {
                            // The whole order's status comes from its first item only. An empty
                            // GoodsList makes First throw, and the general catch below shows and
                            // logs that exception.
                            if (GoodOrderInfoModel.GoodsList.First().PickupStatus == (int)EnumOrderGoodsState.TAKE_GOODS_SUCCESS)
                            {
                                OrderStatus = ResourceHelper.ToResourceString("已取货");
                            }
                            else
                            {
                                OrderStatus = ResourceHelper.ToResourceString("待取货");
                            }
                            if (GoodOrderInfoModel.GoodsList.First().ThirdGoodsStatus == 1)
                            {
                                ThirdPickVisibility = Visibility.Visible;
                            }
                            else
                            {
                                ThirdPickVisibility = Visibility.Collapsed;
                            }
                        }
                        else
                        {
                            // For any status other than success, the enum name is used as the
                            // resource key.
                            OrderStatus = ResourceHelper.ToResourceString(GoodOrderInfoModel.Status.ToString());
                        }
                    }
                    else
                    {
                        // Clearing the status keeps PickGoodCommand disabled for an order that was
                        // not found.
                        OrderStatus = null;
                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("订单号或者取货码不存在"));
                    }
                }
                catch (ApiException apiException)
                {
                    LantatoDialog.ShowApiMessage(apiException);
                }
                catch (Exception exp)
                {
                    // Exceptions other than ApiException are both shown and written to the system
                    // error log.
                    LantatoDialog.ShowExceptionMessage(exp);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exp);
                }
                finally
                {
                    // Runs on success and on failure so the busy indicator always ends.
                    IsBusy = false;
                }
            });
        }

        /// <summary>
        /// Also called after a successful pickup, which disables picking again until the next
        /// query.
        /// </summary>
        private void OnClearCommand()
        {
            TakeNo = null;
            OrderStatus = null;
            GoodOrderInfoModel = null;
            ThirdPickVisibility = Visibility.Collapsed;
        }

        private bool OnCanClearCommand()
        {
            return !string.IsNullOrWhiteSpace(TakeNo) || GoodOrderInfoModel != null;
        }

        private bool OnCanPickGoodCommand()
        {
            // Compares against the same localized string the query assigns, so the two resource
            // lookups must match.
            return OrderStatus == ResourceHelper.ToResourceString("待取货");
        }

        private void OnPickGoodCommand()
        {
            // Checked on the calling thread before IsBusy is set, so a missing workstation only
            // shows a message.
            var workStationModel = Container.GetExportedValue<IDataService>().GetCurrentWorkstationModel();
            if (workStationModel == null)
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("请配置工作站信息"));
                return;
            }
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // A new GUID in "N" format (32 hex digits, no hyphens) is generated for every
                    // pickup call.
                    Container.GetExportedValue<IDataService>().PickupGoods(Guid.NewGuid().ToString("N"), GoodOrderInfoModel.OrderId);
                    GoodOrderInfoModel.GoodsList.ForEach(x =>
                    {
                        // Updates the local goods so the receipt printed below shows them as
                        // picked.
                        x.GoodsStatus = GoodsStatus.PICKED;
                    });
                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("取货成功"));
                    var currentUserSetting = Container.GetExportedValue<IDataService>().GetUserSettingModel(true);
                    bool isPrintGood = currentUserSetting.IsPrintGood;
                    var printSetModel = Container.GetExportedValue<IDataService>().GetPrintSetModel(PrintBillType.PickGood);
                    // Prints only when settings exist, printing is on, and at least one copy is
                    // asked for.
                    if (printSetModel != null && printSetModel.IsPrintFlag && printSetModel.PrintCount > 0)
                    {
                        IGoodPrinter printer  = Container.GetExportedValue<IPrinterService>().CreateGoodPrinter();
                        bool isSucceed = false;
                        // isSucceed keeps only the last copy's result. With 3 copies where the
                        // second fails and the third succeeds, no failure message is shown.
                        for (int i = 0; i < printSetModel.PrintCount; i++)
                        {
                            isSucceed = printer.PrintGoodSaleCheck(GoodOrderInfoModel, false, true, false);
                        }
                        if (!isSucceed)
                        {
                            LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("取货小票打印失败"));
                        }
                    }
                    // Reached only after a successful pickup; on an exception the order stays on
                    // screen.
                    OnClearCommand();
                }
                catch (ApiException apiException)
                {
                    LantatoDialog.ShowApiMessage(apiException);
                }
                catch (Exception exp)
                {
                    LantatoDialog.ShowExceptionMessage(exp);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exp);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }
    }
}
