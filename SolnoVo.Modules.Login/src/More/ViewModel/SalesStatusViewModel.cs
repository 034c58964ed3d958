/*
 * Shows shift sales statistics and per-good sales details in two tabs. Each tab is gated by an
 * authorization check, and its data is loaded on the first authorized visit. The tab commands run
 * the check and set ShowIndex, and ShowIndex works out which tab flag is selected and whether
 * printing is offered. Loads run on background tasks for the period from the user's begin time to
 * now and write SalesStatus or GoodSalesStatus; the GoodSalesStatus setter fills the bound
 * GoodItems collection on the UI dispatcher. Search filters GoodItems by name from the loaded
 * goods, and printing sends the selected tab's data.
 */
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Models.Basic;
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
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;

namespace SolnoVo.Modules.Login.More.ViewModel
{
    public class SalesStatusViewModel : LantatoViewModelBase
    {
        #region private property...

        private bool _salesStatusAuth;
        private bool _goodSalesDetailAuth;
        /// <summary>
        /// Read once, at field initialization. Its BeginTime is the start of every statistics query
        /// range.
        /// </summary>
        private UserModel _userModel = Container.GetExportedValue<IDataService>().GetUserModel();

        #endregion

        #region public property...

        public bool _goodSalseDetailTabSelected;

        public ICommand BackCommand
        {
            get { return new RelayCommand(Back); }
        }

        public ICommand PrintCommand
        {
            get { return new RelayCommand(PrintDetails); }
        }

        public ICommand SearchCommand
        {
            get { return new RelayCommand(Search); }
        }

        public ICommand ClearCommand
        {
            // Clear is enabled only while the name holds text. The RelayCommand from MvvmLight's
            // CommandWpf ties CanExecute to the CommandManager requery.
            get { return new RelayCommand(Clear, () => !string.IsNullOrEmpty(_goodName)); }
        }

        public ICommand SalseStatusTabCommand
        {
            get { return new RelayCommand(OnSalseStatusTab); }
        }

        public ICommand GoodSalseDetailTabCommand
        {
            get { return new RelayCommand(OnGoodSalseDetailTab); }
        }

        private void OnSalseStatusTab()
        {
            // The check is repeated only while it has not yet succeeded. Once granted, it stays
            // cached for the lifetime of this view model.
            if (!_salesStatusAuth)
            {
                _salesStatusAuth = Container.GetExportedValue<ILoginModule>().CheckAuthorization("POS_SHFIT_SALES_STATISTICS", false, null);
            }
            // A denied check sets -1. Through the ShowIndex setter, this clears both tab flags and
            // hides printing.
            ShowIndex = _salesStatusAuth ? 0 : -1;

            // Data is fetched only while SalesStatus is null. Later visits reuse the loaded model.
            if (_salesStatusAuth && SalesStatus == null)
            {
                GetSalesStatusDataAsync();
                ShowIndex = 0;
            }
        }

        private void OnGoodSalseDetailTab()
        {
            if (!_goodSalesDetailAuth)
            {
                _goodSalesDetailAuth = Container.GetExportedValue<ILoginModule>().CheckAuthorization("POS_SHFIT_SALES_GOODS_ITEM", false, null);
            }
            // Follows the same pattern as the sales tab, with index 1 for the goods detail panel.
            ShowIndex = _goodSalesDetailAuth ? 1 : -1;

            if (_goodSalesDetailAuth && GoodSalesStatus == null)
            {
                GetGoodSalesDetailDataAsync();
                ShowIndex = 1;
            }
        }
        /// <summary>
        /// 选中面板索引
        /// </summary>
        private int _showIndex = -1;
        public int ShowIndex
        {
            get { return _showIndex; }
            set
            {
                // There is no equality check, so every assignment recomputes the flags and raises
                // the notification.
                _showIndex = value;

                // A tab counts as selected only if its index matches and its authorization is
                // cached as granted. For example, ShowIndex 1 with goods authorization false
                // leaves both flags false and ShowPrint false.
                SalseStatusTabSelected = (_showIndex == 0 && _salesStatusAuth);
                GoodSalseDetailTabSelected = (_showIndex == 1 && _goodSalesDetailAuth);

                ShowPrint = SalseStatusTabSelected || GoodSalseDetailTabSelected;

                RaisePropertyChanged(() => ShowIndex);
            }
        }

        private bool _salseStatusTabSelected;
        public bool SalseStatusTabSelected
        {
            get { return _salseStatusTabSelected; }
            set { Set(() => SalseStatusTabSelected, ref _salseStatusTabSelected, value); }
        }

        public bool GoodSalseDetailTabSelected
        {
            get { return _goodSalseDetailTabSelected; }
            set { Set(() => GoodSalseDetailTabSelected, ref _goodSalseDetailTabSelected, value); }
        }

        #endregion

        #region Property...

        /// <summary>
        /// 本班开始时间
        /// </summary>
        private DateTime _startTime;
        public DateTime StartTime
        {
            get { return _startTime; }
            set { Set(() => StartTime, ref _startTime, value); }
        }

        /// <summary>
        /// 销售情况
        /// </summary>
        private SalesStatusModel _salesStatus;
        public SalesStatusModel SalesStatus
        {
            get { return _salesStatus; }
            set
            {
                // The unit labels change only when Set reports a new value. A loaded model gets
                // the resource unit string for both labels, and null gets empty labels.
                if (Set(() => SalesStatus, ref _salesStatus, value))
                {
                    if (_salesStatus != null)
                    {
                        TicketUnit = ResourceHelper.ToResourceString("张");
                        RefundTicketUnit = ResourceHelper.ToResourceString("张");
                    }
                    else
                    {
                        TicketUnit = string.Empty;
                        RefundTicketUnit = string.Empty;
                    }
                }
            }
        }

        private GoodSalesStatusModel _goodSalesStatus;
        public GoodSalesStatusModel GoodSalesStatus
        {
            get { return _goodSalesStatus; }
            set
            {
                if (Set(() => GoodSalesStatus, ref _goodSalesStatus, value))
                {
                    // A null model, or one whose GoodItems fails IsNotNullOrEmpty, empties the
                    // displayed list.
                    if (_goodSalesStatus == null || !_goodSalesStatus.GoodItems.IsNotNullOrEmpty())
                    {
                        // This setter is called from the loading task, while GoodItems is bound to
                        // the view. For that reason its changes are made on the UI dispatcher.
                        DispatcherHelper.UIDispatcher.Invoke(new Action(() => GoodItems.Clear()));
                        return;
                    }

                    DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                        {
                            // Adds the loaded items to the displayed collection on the UI thread.
                            GoodItems.AddRange(_goodSalesStatus.GoodItems);
                        }));
                }
            }
        }

        private string _goodName;
        public string GoodName
        {
            get { return _goodName; }
            set { Set(() => GoodName, ref _goodName, value); }
        }
        /// <summary>
        /// 单位
        /// </summary>
        private string _ticketUnit;
        public string TicketUnit
        {
            get { return _ticketUnit; }
            set { Set(() => TicketUnit, ref _ticketUnit, value); }
        }

        private string _refundTicketUnit;
        public string RefundTicketUnit
        {
            get { return _refundTicketUnit; }
            set { Set(() => RefundTicketUnit, ref _refundTicketUnit, value); }
        }


        private bool _showPrint;
        public bool ShowPrint
        {
            get { return _showPrint; }
            set { Set(() => ShowPrint, ref _showPrint, value); }
        }

        /// <summary>
        /// Holds the list that is displayed and printed: either the loaded goods or the subset
        /// matched by Search.
        /// </summary>
        public ObservableCollection<GoodSalesDetailModel> GoodItems { get; set; }

        #endregion

        public SalesStatusViewModel()
        {
            // StartTime comes from a separate GetUserModel call, while the queries use the
            // _userModel read at field initialization.
            StartTime = Container.GetExportedValue<IDataService>().GetUserModel().BeginTime;

            GoodItems = new ObservableCollection<GoodSalesDetailModel>();
        }

        private void PrintDetails()
        {
            // Printing runs on a background task. A false result from the printer shows a failure
            // message, and exceptions are logged and shown.
            Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // The sales tab flag decides the branch. In every other state the goods
                        // branch runs.
                        if (_salseStatusTabSelected)
                        {
                            if (_salesStatus == null)
                            {
                                // Nothing is loaded yet, so nothing is printed and no message is
                                // shown.
                                return;
                            }

                            if (!Container.GetExportedValue<IPrinterService>().CreateGoodPrinter().PrintSaleStatus(_salesStatus))
                            {
                                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("打印明细失败"));
                            }
                        }
                        else
                        {
                            if (_goodSalesStatus == null)
                            {
                                return;
                            }

                            // The counts and total amount come from the loaded model, but the item
                            // lines are a snapshot of GoodItems. An active name filter therefore
                            // limits the printed lines while the totals stay those of the full
                            // load.
                            if (!Container.GetExportedValue<IPrinterService>().CreateGoodPrinter().PrintGoodSalesStatus(_goodSalesStatus.GoodSaleCount, _goodSalesStatus.RefundCount, 
                                _goodSalesStatus.TotalAmount, GoodItems.ToList()))
                            {
                                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("打印明细失败"));
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        Container.GetExportedValue<ILogService>().WriteSystemErrorLog(err);
                        LantatoDialog.ShowExceptionMessage(err);
                    }
        });
        }

        /// <summary>
        /// 销售统计
        /// </summary>
        private void GetSalesStatusDataAsync()
        {
            Task.Factory.StartNew(() =>
            {
                // Here IsBusy is set inside the task, at its start, rather than before the task is
                // queued.
                base.IsBusy = true;
                try
                {
                    // The range runs from the begin time to the moment of the call, so each fetch
                    // covers the period up to now.
                    SalesStatus = Container.GetExportedValue<IDataService>().GetSalesStatus(_userModel.BeginTime, DateTime.Now);
                }
                catch (ApiException err)
                {
                    LantatoDialog.ShowApiMessage(err);
                }
                catch (Exception err)
                {
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(err);
                    LantatoDialog.ShowExceptionMessage(err);
                }
                finally
                {
                    base.IsBusy = false;
                }
            });
        }

        /// <summary>
        /// 商品销售统计
        /// </summary>
        private void GetGoodSalesDetailDataAsync()
        {
            Task.Factory.StartNew(() =>
            {
                base.IsBusy = true;
                try
                {
                    // Assigning here runs the GoodSalesStatus setter, which fills GoodItems.
                    GoodSalesStatus = Container.GetExportedValue<IDataService>().GetGoodSalesStatus(_userModel.BeginTime, DateTime.Now);
                }
                catch (ApiException err)
                {
                    LantatoDialog.ShowApiMessage(err);
                }
                catch (Exception err)
                {
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(err);
                    LantatoDialog.ShowExceptionMessage(err);
                }
                finally
                {
                    base.IsBusy = false;
                }
            });
        }

        private void Back()
        {
            Container.GetExportedValue<IMainModule>().GoBackView();
        }

        private void Clear()
        {
            // Only the name is reset. GoodItems keeps its current contents until Search runs
            // again.
            GoodName = string.Empty;
        }

        /// <summary>
        /// Rebuilds GoodItems from the full loaded list each time, so successive searches do not
        /// narrow one another.
        /// </summary>
        private void Search()
        {
            // With no loaded items there is nothing to filter, and GoodItems is left unchanged.
            if (_goodSalesStatus == null || !_goodSalesStatus.GoodItems.IsNotNullOrEmpty())
            {
                return;
            }

            // A blank or whitespace-only name restores all loaded goods.
            if (string.IsNullOrWhiteSpace(_goodName))
            {
                GoodItems.Clear();
                GoodItems.AddRange(_goodSalesStatus.GoodItems);
            }
            else
            {
                GoodItems.Clear();
                // string.Contains is an ordinal, case-sensitive substring match. With the name
                // "tea", "Green tea" matches but "Tea set" does not.
                var items = _goodSalesStatus.GoodItems.Where(x => x.GoodName.Contains(_goodName)).ToList();
                GoodItems.AddRange(items);
            }
        }
    }
}
