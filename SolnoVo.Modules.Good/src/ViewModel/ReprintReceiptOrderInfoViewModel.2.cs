/*
 * Backs the receipt reprint dialog. Code that opens it calls QueryOrderInfo with an order number,
 * which loads the order on a background task into GoodOrderInfoModel. Print then hands that order
 * to the goods printer, shows a success toast and closes the window. If printing throws, the error
 * is shown and logged and the window stays open for another try. Printing before an order has
 * loaded does nothing.
 */
using System;
using System.Windows.Input;
using SolnoVo.Contract;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.CustomException;
using System.Threading.Tasks;

namespace SolnoVo.Modules.Good.ViewModel
{
    /// <summary>
    /// Logic for ReprintReceiptOrderInfoView.xaml
    /// </summary>
    internal class ReprintReceiptOrderInfoViewModel:LantatoViewModelBase
    {
        #region 变量

        /// <summary>
        /// Order to reprint; stays null until QueryOrderInfo succeeds with a non-null result.
        /// </summary>
        private GoodOrderInfoModel _goodOrderInfoModel;


        #endregion

        #region 属性

        /// <summary>
        /// 打印Command
        /// </summary>
        public ICommand PrintCommand
        {
            get
            {
                // No CanExecute, so the null check inside OnPrintCommand is the only guard.
                return new RelayCommand(OnPrintCommand);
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
                }
            }
        }
        #endregion

        #region 透明层事件处理

        /// <summary>
        /// 打印
        /// </summary>
        private void OnPrintCommand()
        {
              // Clicking before the query finishes, or after it failed or found nothing, returns
              // without printing.
              if (GoodOrderInfoModel == null)
            {
                return;
            }
            try
            {
                Global.Container.GetExportedValue<IPrinterService>().CreateGoodPrinter().PrintGoodSaleCheck(GoodOrderInfoModel, true);
            }
            catch (Exception ex)
            {
                LantatoDialog.ShowMessage(ex.Message);
                Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                return;
            }
            // The toast and the close happen only after a print without exceptions.
            LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("打印成功"), LantatoDialogIcon.Success);

            CloseWindow();
        }
        #endregion

        #region 后台方法

        /// <summary>
        /// 根据单号查询订单信息
        /// </summary>
        public void QueryOrderInfo(string orderNo)
        {
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {

                    // A null result leaves GoodOrderInfoModel null, so Print then does nothing.
                    GoodOrderInfoModel = Global.Container.
                        GetExportedValue<IDataService>().GetGoodsOrderInfo(orderNo);

                }
                catch (ApiException ex)
                {
                    // API errors are shown but not logged.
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
        #endregion
    }
}
