/*
 * Backs the authorization dialog. It keeps the right being requested and an account that the
 * caller may prefill. On confirm, it sends the account, the PasswordBox text, the MAC address and
 * the right to the data service. Result becomes true only when that call returns without an
 * exception, and the window closes after every attempt.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;

namespace SolnoVo.Modules.Login.ViewModel
{
    /// <summary>
    /// 授权:输入有权限的帐号和密码
    /// </summary>
    public class AuthorizationViewModel : LantatoViewModelBase
    {
        private readonly string _userRight;
        private string _account;

        public AuthorizationViewModel(string userRight)
        {
            _userRight = userRight;
        }

        public string Account
        {
            get { return _account; }
            set
            {
                // Raises PropertyChanged only on a real change, so setting the same account does
                // not notify the view.
                if (_account != value)
                {
                    _account = value;
                    RaisePropertyChanged(() => Account);
                }
            }
        }

        /// <summary>
        /// 授权通过为true;被拒绝或取消为false
        /// </summary>
        public bool Result { get; private set; }

        public ICommand ConfirmCommand
        {
            // The view passes its PasswordBox as the command parameter, so the password is read at
            // the moment of confirming.
            get { return new RelayCommand<PasswordBox>(OnConfirmCommand); }
        }

        private void OnConfirmCommand(PasswordBox passwordBox)
        {
            try
            {
                Container.GetExportedValue<IDataService>().Auth(Account, passwordBox.Password, ManagementHelper.GetMacAddress(), _userRight);
                Result = true;
            }
            catch (ApiException ex)
            {
                // Server refusals are shown but not logged; other exceptions are shown and written
                // to the system error log.
                LantatoDialog.ShowApiMessage(ex);
            }
            catch (Exception ex)
            {
                LantatoDialog.ShowExceptionMessage(ex);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
            }
            // Runs after success and failure alike, so a single wrong password ends the dialog
            // with Result false.
            CloseWindow();
        }
    }
}
