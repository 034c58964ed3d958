/*
 * Backs a sales report screen that looks up goods sales by item code, item name or both. Query and
 * Clear are enabled from the entered criteria and the current result. The query runs on a worker
 * task with IsBusy marking it, and errors are shown as dialogs without touching the last result.
 * Back asks the main module to return to the previous view, and print sends a report to a goods
 * printer from IPrinterService. The user's login time is read once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.LantatoViewModel;
using SolnoVo.Infrastructure.Logs;
using GalaSoft.MvvmLight.CommandWpf;
using System.Threading.Tasks;
using SolnoVo.Contract.CustomException;

namespace SolnoVo.Modules.Good.ViewModel
{
    /// <summary>
    /// 销售信息ViewModel
    /// </summary>
    internal class GoodSaleInfoViewModel : LantatoViewModelBase
    {
        private string _itemCode;
        private string _itemName;
        private GoodsReportModel _goodsReportModel;
        private DateTime _loginDateTime;

        /// <summary>
        /// Each read builds a new RelayCommand. The CommandWpf version re-queries CanExecute
        /// through the WPF CommandManager, so button states follow the criteria without explicit
        /// notifications.
        /// </summary>
        public ICommand BackCommand
        {
            get { return new RelayCommand(OnBackCommand); }
        }
        public ICommand QueryCommand
        {
            get { return new RelayCommand(OnQueryCommand, OnCanQueryCommand); }
        }
        public ICommand ClearCommand
        {
            get { return new RelayCommand(OnClearCommand, OnCanClearCommand); }
        }

        public ICommand PrintDetailCommand
        {
            get { return new RelayCommand(OnPrintDetailCommand, OnCanPrintDetailCommand); }
        }

        public GoodSaleInfoViewModel()
        {
            // GetExportedValue throws if no IDataService is exported, so the view model cannot be
            // built without one.
            UserModel userModel = Container.GetExportedValue<IDataService>().GetUserModel();
            LoginDateTime = userModel.LoginDateTime;
        }

        private bool OnCanClearCommand()
        {
            // Clear is enabled when either criterion has non-blank text or a report is shown.
            return !string.IsNullOrWhiteSpace(ItemName) || !string.IsNullOrWhiteSpace(ItemCode) || GoodsReportModel != null;
        }

        private bool OnCanQueryCommand()
        {
            // Whitespace-only text counts as empty, so at least one real criterion is required.
            return !string.IsNullOrWhiteSpace(ItemName) || !string.IsNullOrWhiteSpace(ItemCode);
        }

        private bool OnCanPrintDetailCommand()
        {
            return true;
        }

        private void OnPrintDetailCommand()
        {
            // A new goods printer is created for each print.
            var printer = Container.GetExportedValue<IPrinterService>().CreateGoodPrinter();
            var goodsSale = new GoodsReportModel()
            {
                RefundAmount = 100,
                RefundCount = 10,
                SellAndTakeCount = 123,
                GoodsStatisticList = new List<GoodsReportModel.GoodsStatistic>()
                {
                    new GoodsReportModel.GoodsStatistic()
                    {
                        ItemName = "番茄",
                        PayAmount = 152, 
                        RefundCount = 12, 
                        SellAndTakeCount = 54
                    },
                    new GoodsReportModel.GoodsStatistic()
                    {
                        ItemName = "番茄汁", 
                        PayAmount = 152, 
                        RefundCount = 12, 
                        SellAndTakeCount = 54
                    },
                    new GoodsReportModel.GoodsStatistic()
                    {
                        ItemName = "卡布奇诺", 
                        PayAmount = 1, 
                        RefundCount = 52, 
                        SellAndTakeCount = 22
                    }, 
                    new GoodsReportModel.GoodsStatistic()
                    {
                        ItemName = "卡布奇诺一二三", 
                        PayAmount = 1, 
                        RefundCount = 52, 
                        SellAndTakeCount = 22
                    },
                    new GoodsReportModel.GoodsStatistic()
                    {
                        ItemName = "卡布奇诺一二三四", 
                        PayAmount = 1, 
                        RefundCount = 52, 
                        SellAndTakeCount = 22
                    },
                    new GoodsReportModel.GoodsStatistic()
                    {
                        ItemName = "卡布奇诺一二三四五", 
                        PayAmount = 1, 
                        RefundCount = 52, 
                        SellAndTakeCount = 22
                    },
                }
            };
            printer.PrintSaleInfo(goodsSale);
        }

        private void OnBackCommand()
        {
            Container.GetExportedValue<IMainModule>().GoBackView();
        }

        private void OnQueryCommand()
        {
            // Set on the calling thread before the task starts; the finally block clears it on
            // success and on both error paths.
            IsBusy = true;
            // Runs on a thread-pool thread, so the service call, the GoodsReportModel assignment
            // with its PropertyChanged, and any dialog all happen off the calling thread.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Reads ItemCode and ItemName when the task runs, not when the command was
                    // issued.
                    GoodsReportModel = Container.GetExportedValue<IDataService>().GetGoodsReport(ItemCode, ItemName);
                }
                catch (ApiException ex)
                {
                    // API errors are only shown to the user; other exceptions are shown and also
                    // written to the system error log.
                    LantatoDialog.ShowApiMessage(ex);
                    return;
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowMessage(ex.Message);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    return;
                }
                finally
                {
                    IsBusy = false;
                }

            });
        }

        private void OnClearCommand()
        {
            // Each setter raises PropertyChanged only if the value was not already null;
            // afterwards both Clear and Query are disabled.
            ItemCode = null;
            ItemName = null;
            GoodsReportModel = null;
        }

        public DateTime LoginDateTime
        {
            get { return _loginDateTime; }
            set
            {
                // Raises PropertyChanged only on an actual change.
                if(_loginDateTime != value)
                {
                    _loginDateTime = value;
                    this.RaisePropertyChanged(() => LoginDateTime);
                }
            }
        }

        /// <summary>
        /// ItemCode and ItemName are the query criteria and drive both CanExecute checks.
        /// </summary>
        public string ItemCode
        {
            get { return _itemCode; }
            set
            {
                if (_itemCode != value)
                {
                    _itemCode = value;
                    this.RaisePropertyChanged(() => this.ItemCode);
                }
            }
        }
        public string ItemName
        {
            get { return _itemName; }
            set
            {
                if (_itemName != value)
                {
                    _itemName = value;
                    this.RaisePropertyChanged(() => this.ItemName);
                }
            }
        }

        /// <summary>
        /// Assigned by the query and reset by Clear; a non-null value also keeps Clear enabled.
        /// </summary>
        public GoodsReportModel GoodsReportModel
        {
            get
            {
                return _goodsReportModel;
            }
            set
            {
                if(_goodsReportModel != value)
                {
                    _goodsReportModel = value;
                    this.RaisePropertyChanged(() => this.GoodsReportModel);
                }
            }
        }

    }

}
