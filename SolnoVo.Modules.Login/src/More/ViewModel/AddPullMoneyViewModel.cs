/*
 * Records a cash pull. It collects an amount, an account and a password, and enables its command
 * only when all three are filled. It then submits them through IDataService on a background task,
 * with a new request ID and the machine's MAC address. On success it shows a toast, opens the cash
 * box and closes the window; on failure it shows the error and logs non-API exceptions.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;

namespace SolnoVo.Modules.Login.More.ViewModel
{
    public class AddPullMoneyViewModel : LantatoViewModelBase
    {
        public ICommand PullMoneyCommand
        {
            get
            {
                // CanExecute evaluates the current property values each time it is queried.
                return new RelayCommand(OnPullMoneyCommand, OnCanPullMoneyCommand);
            }
        }

        private bool OnCanPullMoneyCommand()
        {
            // Example: a PullMoney of 0, or an account made only of spaces, disables the command.
            // An amount of 50 with a non-blank account and password enables it.
            return PullMoney > 0
                && !string.IsNullOrWhiteSpace(PullAccount)
                && !string.IsNullOrWhiteSpace(PullPassword);
        }

        private void OnPullMoneyCommand()
        {
            // IsBusy is set before the task starts and cleared in finally, so it returns to false
            // whether the call succeeds, fails with an API error or throws anything else.
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // A new GUID in N format (32 hex digits, no hyphens) is generated for each
                    // attempt, so a retry after a failure sends a different ID.
                    Container.GetExportedValue<IDataService>().PosAddPullMoney(System.Guid.NewGuid().ToString("N"), PullAccount, PullPassword,
                        ManagementHelper.GetMacAddress(), TotalPullAmount, PullMoney);
                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("抽钞成功"), LantatoDialogIcon.Success);
                    // The cash box opens only after PosAddPullMoney returns without throwing. An
                    // exception from OpenCashBox skips CloseWindow and is reported like a request
                    // failure, even though the request has already succeeded.
                    Container.GetExportedValue<IPrinterService>().OpenCashBox();
                    CloseWindow();
                }
                catch (ApiException apiException)
                {
                    LantatoDialog.ShowApiMessage(apiException);
                }
                catch (Exception exception)
                {

                    LantatoDialog.ShowExceptionMessage(exception);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exception);
                }
                finally
                {
                    IsBusy = false;
                }
            });

        }
        public decimal PullMoney
        {
            get { return _pullMoney; }
            set
            {
                // PropertyChanged is raised only when the value actually changes.
                if (_pullMoney != value)
                {
                    _pullMoney = value;
                    RaisePropertyChanged(() => PullMoney);
                    Console.WriteLine(value);
                }
            }
        }

        public string PullAccount
        {
            get { return _pullAccount; }
            set
            {
                if (_pullAccount != value)
                {
                    _pullAccount = value;
                    RaisePropertyChanged(() => PullAccount);
                    // Editing the account shows its validation tip while it is blank.
                    PullAccountTipsVisibility = string.IsNullOrWhiteSpace(value) ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        public string PullPassword
        {
            get { return _pullPassword; }
            set
            {
                if (_pullPassword != value)
                {
                    _pullPassword = value;
                    RaisePropertyChanged(() => PullPassword);
                    // Editing the password shows its validation tip while it is blank.
                    PullPasswordTipsVisibility = string.IsNullOrWhiteSpace(value) ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        private decimal _totalPullAmount;
        /// <summary>
        /// This class never assigns it; whatever value it holds is sent with the request alongside
        /// PullMoney.
        /// </summary>
        public decimal TotalPullAmount
        {
            get { return _totalPullAmount; }
            set
            {
                if (_totalPullAmount != value)
                {
                    _totalPullAmount = value;
                    RaisePropertyChanged(() => TotalPullAmount);
                }
            }
        }

        /// <summary>
        /// The tips start collapsed, so they appear only after the user edits a field back to
        /// blank, not when the dialog first opens.
        /// </summary>
        private Visibility _pullAccountTipsVisibility = Visibility.Collapsed;
        private decimal _pullMoney;
        private string _pullAccount;
        private string _pullPassword;

        public Visibility PullAccountTipsVisibility
        {
            get { return _pullAccountTipsVisibility; }
            set
            {
                if (_pullAccountTipsVisibility != value)
                {
                    _pullAccountTipsVisibility = value;
                    RaisePropertyChanged(() => PullAccountTipsVisibility);
                }
            }
        }

        private Visibility _pullPasswordTipsVisibility = Visibility.Collapsed;

        public Visibility PullPasswordTipsVisibility
        {
            get { return _pullPasswordTipsVisibility; }
            set
            {
                if (_pullPasswordTipsVisibility != value)
                {
                    _pullPasswordTipsVisibility = value;
                    RaisePropertyChanged(() => PullPasswordTipsVisibility);
                }
            }
        }
    }
}
