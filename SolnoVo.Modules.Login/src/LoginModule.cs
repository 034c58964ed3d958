/*
 * A MEF-exported module that shows the login window when it initializes and again on Logout. After
 * a successful login it opens the main window; otherwise it shuts the application down.
 * CheckAuthorization first accepts rights the current operator already holds. When the user
 * setting is "Card", it then lets the member module read a card. Otherwise, or when that module
 * asks to fall back, it opens a password dialog whose view model's Result is the answer.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Frame;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Infrastructure.LantatoViewModel;
using SolnoVo.Modules.Login.View;
using SolnoVo.Modules.Login.ViewModel;

namespace SolnoVo.Modules.Login
{
    [Export(typeof(ILoginModule))]
    [Export(typeof(IModule))]
    public class LoginModule : IModule, ILoginModule
    {
        /// <summary>
        /// 最后初始化:其他模块就绪后显示登录窗体
        /// </summary>
        public string Initialize()
        {
            ShowLoginView();
            return null;
        }

        public decimal Priority
        {
            get { return 100; }
        }

        public void Logout()
        {
            ShowLoginView();
        }

        /// <summary>
        /// 登录成功后打开主窗体;未登录就关闭则退出程序
        /// </summary>
        private void ShowLoginView()
        {
            var loginViewModel = new LoginViewModel();
            var loginView = new LoginView { DataContext = loginViewModel };
            // The handler reads IsLogin, which LoginViewModel sets before closing the window, so
            // any close without a successful login leaves it false.
            loginView.Closed += (sender, e) =>
            {
                if (loginViewModel.IsLogin)
                {
                    Container.GetExportedValue<IMainModule>().ShowMainWindow();
                }
                else
                {
                    Application.Current.Shutdown();
                }
            };
            // Show is not modal, so ShowLoginView returns at once and the follow-up happens only
            // in the Closed handler.
            loginView.Show();
        }

        public bool CheckAuthorization(string userRight, bool isHide = false, LantatoViewModelBase owner = null)
        {
            var dataService = Container.GetExportedValue<IDataService>();
            // 当前操作员已有该权限,无需授权
            if (dataService.CheckUserRights(userRight))
            {
                return true;
            }
            string account = null;
            // 刷卡授权,会员模块说明需要时回到密码授权
            if (dataService.GetUserSettingModel().AuthiruzatuionType == "Card")
            {
                bool isBackPasswordAuthorization;
                if (Container.GetExportedValue<IMemberModule>().GoReadCardForAuthorization(userRight, out isBackPasswordAuthorization, out account))
                {
                    return true;
                }
                // A failed card read ends here unless the member module set the fallback flag. In
                // that case account may hold the card's account, which prefills the password
                // dialog.
                if (!isBackPasswordAuthorization)
                {
                    return false;
                }
            }
            var authorizationViewModel = new AuthorizationViewModel(userRight) { Account = account };
            var authorizationView = new AuthorizationView { DataContext = authorizationViewModel };
            if (owner != null)
            {
                // The owner is the open window whose DataContext is the given view model; when
                // none matches, FirstOrDefault leaves Owner null.
                authorizationView.Owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(x => x.DataContext == owner);
            }
            if (isHide)
            {
                authorizationView.ShowDialogHideSelf();
            }
            else
            {
                authorizationView.ShowStandardDialog();
            }
            // Result is true only when the dialog's Auth call returned without an exception;
            // closing the dialog otherwise gives false.
            return authorizationViewModel.Result;
        }

        public void Dispose()
        {
        }
    }
}
