/*
 * Builds the views of the More area, attaches a new view model as each view's DataContext, and
 * either opens the view as a standard dialog or hands it to the main module as the whole-window
 * view. The index view is created once and reused, while every other view gets new instances on
 * each call. Errors are shown to the user and logged through services resolved from the shared
 * Container. The shift-balance path runs its query before building any UI and takes its return
 * value from that query and the dialog's result.
 */
using System;

using System.ComponentModel.Composition;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Frame;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Infrastructure.Controls;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Modules.Login.More.View;
using SolnoVo.Modules.Login.More.ViewModel;

namespace SolnoVo.Modules.Login.More
{
    /// <summary>
    /// Exported under both contracts, so importers of IModule and of IMoreModule can each resolve
    /// this class.
    /// </summary>
    [Export(typeof(IMoreModule))]
    [Export(typeof(IModule))]
    public class MoreModule : IModule, IMoreModule
    {
        private View.MoreView _moreView;
        private ViewModel.MoreViewModel _moreViewModel;
        public object GetMoreIndexView()
        {
            // The first call builds the view and its view model. Later calls return the same view
            // with its existing state.
            if (_moreView==null)
            {
                _moreView = new View.MoreView();
                _moreViewModel = new MoreViewModel();
                _moreView.DataContext = _moreViewModel;
            }
            return _moreView;
        }

        public void ShowSettingViewView()
        {
            try
            {
                var settingView = new SettingView();
                SettingViewModel settingViewModel = new SettingViewModel();
                settingView.DataContext = settingViewModel;
                settingView.ShowStandardDialog();
            }
            catch (Exception exception)
            {
                LantatoDialog.ShowExceptionMessage(exception);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exception);
            }
        }

        public void ShowModifyPasswordView()
        {
            var modifyPassWordView = new ModifyPasswordView();
            var modifyPasswordViewModel = new ModifyPasswordViewModel();
            modifyPassWordView.DataContext = modifyPasswordViewModel;
            modifyPassWordView.ShowStandardDialog();
        }

        public bool ShowShiftBalanceView()
        {
            ShiftBalanceViewModel shiftBalanceViewModel = new ShiftBalanceViewModel();
            bool shouldShowBalance = false;
            try
            {
                // The query runs before any view exists. If it throws or returns false, the method
                // returns false without opening the dialog.
                shouldShowBalance = shiftBalanceViewModel.QueryShiftBalance();
            }
            catch (ApiException apiException)
            {
                // ApiException is caught first, so server-reported errors are only shown. Any
                // other exception is also written to the system error log.
                LantatoDialog.ShowApiMessage(apiException);
            }
            catch (Exception exception)
            {
                LantatoDialog.ShowExceptionMessage(exception);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exception);
            }
            if (!shouldShowBalance)
            {
                return false;
            }

            // Invoke runs the view creation synchronously on the UI dispatcher, so Result is read
            // only after this delegate has returned.
            DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
            {
                var shiftBalanceView = new ShiftBalanceView();
                shiftBalanceView.DataContext = shiftBalanceViewModel;
                shiftBalanceView.ShowStandardDialog();
            }));
            return shiftBalanceViewModel.Result;
        }

        public void ShowSalesStatusView()
        {
            var salesStatusView = new SalesStatusView();
            var salesStatusViewModel = new SalesStatusViewModel();
            salesStatusView.DataContext = salesStatusViewModel;
            // Tab selection waits for Loaded and reruns the rights checks each time the view
            // raises it. When a user holds both rights, the first check wins and the sales-status
            // tab opens.
            salesStatusView.Loaded += (s,e)=> {
                //判断门店销售明细权限，如果有门店销售明细权限,显示门店销售明细
                var salesStatusPermission = Container.GetExportedValue<IDataService>()
                    .CheckUserRights("POS_SHFIT_SALES_STATISTICS");
                if (salesStatusPermission)
                {
                    salesStatusViewModel.SalseStatusTabCommand.Execute(null);
                    return;
                }
                //判断C端商品销售明细权限，如果有C端商品销售明细权限,显示C端商品销售明细
                var detailPermission = Container.GetExportedValue<IDataService>()
                    .CheckUserRights("POS_SHFIT_SALES_GOODS_ITEM");
                if (detailPermission)
                {
                    salesStatusViewModel.GoodSalseDetailTabCommand.Execute(null);
                    return;
                }
                //如果都没有则进入门店销售明细模块
                salesStatusViewModel.SalseStatusTabCommand.Execute(null);
            };
            Container.GetExportedValue<IMainModule>().SetWholeView(salesStatusView);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Returns null and does no setup. Dispose likewise releases nothing.
        /// </summary>
        public string Initialize()
        {
            return null;
        }

        public void ShowPullMoneyView()
        {
            // When CheckAuthorization returns false, the method returns before any view or view
            // model is created.
            if (!Container.GetExportedValue<ILoginModule>().CheckAuthorization("POS_OTHERS_PULL_MONEY_AUTH", false, null))
            {
                return;
            }
            var pullMoneyView = new PullMoneyView();
            var pullMoneyViewModel = new PullMoneyViewModel();
            pullMoneyView.DataContext = pullMoneyViewModel;
            Container.GetExportedValue<IMainModule>().SetWholeView(pullMoneyView);
        }

        public decimal Priority { get; private set; }
    }
}
