/*
 * Backs a screen that looks up the sales report for a dish from a chosen start time and an
 * optional dish name, then prints or clears it. Query, clear, print and back actions are exposed
 * as commands that read and write the bindable properties below. A query runs on a background
 * task, holds IsBusy while it runs, and stores its result in GoodsReportModel. Printing and the
 * clear command's enabled state depend on that stored report, so a query must come first.
 */
using System;
using System.Windows.Input;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using System.Linq.Expressions;
using System.Threading.Tasks;
using SolnoVo.Contract.Models.Good;

namespace SolnoVo.Modules.Good.ViewModel
{
    /// <summary>
    /// 菜品销售信息查询的视图模型
    /// </summary>
    class GoodSaleInfoViewModel : LantatoViewModelBase
    {
        public GoodSaleInfoViewModel()
        {

        }

        /// <summary>
        /// 返回上一个界面
        /// </summary>
        public ICommand BackCommand
        {
            // Each read of a command property builds a new RelayCommand, so the command objects do
            // not keep state between reads.
            get { return new RelayCommand(OnBackCommand); }
        }

        /// <summary>
        /// 查询
        /// </summary>
        public ICommand QueryCommand
        {
            get { return new RelayCommand(OnQueryCommand, OnCanQueryCommand); }
        }

        /// <summary>
        /// 清空
        /// </summary>
        public ICommand ClearCommand
        {
            get { return new RelayCommand(OnClearCommand, OnCanClearCommand); }
        }

        /// <summary>
        /// 打印明细
        /// </summary>
        public ICommand PrintDetailCommand
        {
            get { return new RelayCommand(OnPrintDetailCommand, OnCanPrintDetailCommand); }
        }

        private bool OnCanClearCommand()
        {
            // Clearing is enabled when a dish name has been entered or a report is loaded; a value
            // in ItemCode alone does not enable it.
            return !String.IsNullOrWhiteSpace(ItemName) || GoodsReportModel != null;
        }

        private bool OnCanQueryCommand()
        {
            return true;
        }

        private bool OnCanPrintDetailCommand()
        {
            return true;
        }

        /// <summary>
        /// Prints the report last queried; before a query there is nothing to print.
        /// </summary>
        private void OnPrintDetailCommand()
        {
            if (GoodsReportModel == null)
            {
                return;
            }
            // The printer service makes a new dish printer for each print, and that printer
            // receives the report exactly as the last query stored it.
            Container.GetExportedValue<IPrinterService>().CreateGoodPrinter().PrintSaleInfo(GoodsReportModel);
        }

        /// <summary>
        /// 返回上一界面
        /// </summary>
        private void OnBackCommand()
        {
            Container.GetExportedValue<IMainModule>().GoBackView();
        }

        /// <summary>
        /// 查询
        /// </summary>
        private void OnQueryCommand()
        {
            // IsBusy is set on the calling thread before the task starts, so the busy state shows
            // at once while the lookup runs in the background.
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                // The start moment is StartDate plus the chosen hour and minute; for example,
                // today at midnight with hour 9 and minute 30 gives 09:30 today. Because these are
                // plain additions, an hour above 23 moves into the next day.
                DateTime dateTime = StartDate.AddHours(StartHour).AddMinutes(StartMinute);

                try
                {
                    // Only the dish name is sent to the data service, not ItemCode; a null result
                    // replaces any earlier report, so the print guard then blocks printing.
                    GoodsReportModel = Container.GetExportedValue<IDataService>().GetGoodsReport(
                        dateTime, ItemName);
                    if (GoodsReportModel == null)
                    {
                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("销售信息不存在"));
                    }
                }
                catch (ApiException apiEx)
                {
                    LantatoDialog.ShowApiMessage(apiEx);
                    // Error paths return without a message about missing sales, and the finally
                    // block still clears IsBusy.
                    return;
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    return;
                }
                finally
                {
                    IsBusy = false;
                }
                IsBusy = false;
            });
        }

        /// <summary>
        /// 清空
        /// </summary>
        private void OnClearCommand()
        {
            // Only the search text and the result are reset; the date, hour and minute keep their
            // values.
            ItemCode = null;
            ItemName = null;
            GoodsReportModel = null;
        }


        #region 属性

        private string _itemCode;
        /// <summary>
        /// 菜品编号
        /// </summary>
        public string ItemCode
        {
            get { return _itemCode; }
            set
            {
                if (_itemCode != value)
                {
                    _itemCode = value;
                    // Each property setter raises a change notification only when the new value
                    // differs, so bindings are not updated for repeated identical values.
                    RaisePropertyChanged(() => ItemCode);
                }
            }
        }

        private string _itemName;
        /// <summary>
        /// 菜品名字
        /// </summary>
        public string ItemName
        {
            get { return _itemName; }
            set
            {
                if (_itemName != value)
                {
                    _itemName = value;
                    RaisePropertyChanged(() => ItemName);
                }
            }
        }


        /// <summary>
        /// 可选的最早日期
        /// </summary>
        public DateTime DisplayDateStart
        {
            // This is recomputed on every read, so together with DisplayDateEnd the date picker
            // offers today and the two days before it.
            get { return DateTime.Today.AddDays(-2); }
        }

        /// <summary>
        /// 可选的最晚日期
        /// </summary>
        public DateTime DisplayDateEnd
        {
            get { return DateTime.Today; }
        }


        /// <summary>
        /// The default is today at midnight, so with hour and minute left at zero a query starts
        /// from the beginning of today.
        /// </summary>
        private DateTime _startDate = DateTime.Today;
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                if (_startDate != value)
                {
                    _startDate = value;
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        private int _startHour;
        /// <summary>
        /// 开始小时
        /// </summary>
        public int StartHour
        {
            get { return _startHour; }
            set
            {
                if (_startHour != value)
                {
                    _startHour = value;
                    RaisePropertyChanged(() => StartHour);
                }
            }
        }

        private int _startMinute;
        /// <summary>
        /// 开始分钟
        /// </summary>
        public int StartMinute
        {
            get { return _startMinute; }
            set
            {
                if (_startMinute != value)
                {
                    _startMinute = value;
                    RaisePropertyChanged(() => StartMinute);
                }
            }
        }


        private GoodsReportModel _goodsReportModel;
        /// <summary>
        /// 销售信息
        /// </summary>
        public GoodsReportModel GoodsReportModel
        {
            get { return _goodsReportModel; }
            set
            {
                if (_goodsReportModel != value)
                {
                    _goodsReportModel = value;
                    // Command availability is not re-raised here; the clear command's enabled
                    // state follows this value only when the command system re-queries it.
                    RaisePropertyChanged(() => GoodsReportModel);
                }
            }
        }
        #endregion
    }
}
