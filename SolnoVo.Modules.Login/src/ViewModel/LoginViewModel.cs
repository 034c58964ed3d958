/*
 * Backs the login window. LoginCommand receives the PasswordBox as its parameter and sends the
 * account, password and MAC address to the data service. On success it marks IsLogin and closes
 * the window, which LoginModule's Closed handler then reads.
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
    public class LoginViewModel : LantatoViewModelBase
    {
        private string _account;

        public string Account
        {
            get { return _account; }
            set
            {
                if (_account != value)
                {
                    _account = value;
                    RaisePropertyChanged(() => Account);
                }
            }
        }

        /// <summary>
        /// 登录成功后为true,窗体随即关闭
        /// </summary>
        public bool IsLogin { get; private set; }

        public ICommand LoginCommand
        {
            get { return new RelayCommand<PasswordBox>(OnLoginCommand); }
        }

        private void OnLoginCommand(PasswordBox passwordBox)
        {
            // 登录失败时提示,窗体保留
            try
            {
                Container.GetExportedValue<IDataService>().Login(Account, passwordBox.Password, ManagementHelper.GetMacAddress());
                // IsLogin must be set before CloseWindow, because the window's Closed handler
                // checks it to choose between opening the main window and shutting down.
                IsLogin = true;
                CloseWindow();
            }
            catch (ApiException ex)
            {
                // Server errors are only shown; any other exception is shown and logged. The
                // window stays open for another try.
                LantatoDialog.ShowApiMessage(ex);
            }
            catch (Exception ex)
            {
                LantatoDialog.ShowExceptionMessage(ex);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
            }
        }
    }
}
