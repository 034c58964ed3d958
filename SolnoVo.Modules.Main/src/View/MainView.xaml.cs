/*
 * Main window code-behind that runs an idle timer for a client-screen screensaver, keeps the
 * maximize and restore buttons in step with the window state, passes the lock-screen password to
 * the view model, and picks the logo and icon by theme. When the current workstation uses a client
 * screen, a background task waits five seconds, fetches the screen settings by MAC address, and
 * starts a five-second timer that adds to CountSecond. Mouse movement resets that count and hides
 * the screensaver. Closing sets _isClosed and disposes the timer, and the background task checks
 * that flag before it creates a timer.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using SolnoVo.Contract;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Interface.ResourceService;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.Main.View
{
    /// <summary>
    /// MainView.xaml 的交互逻辑
    /// </summary>
    public partial class MainView : LantatoWindow
    {
        private readonly IDoubleScreenModule doubleScreenModule = Container.GetExportedValue<IDoubleScreenModule>();

        /// <summary>
        /// Read once in the constructor. When it is null or UseClientScreen is false, both the
        /// timer setup and the mouse-move reset do nothing.
        /// </summary>
        private WorkstationModel _workstationModel;

        private System.Timers.Timer _screenSaverCounTimer;
        private bool _isClosed;

        /// <summary>
        /// Seconds counted in steps of five since the last mouse move. For example, with
        /// ScreensaverTime 30, six ticks without movement bring it to 30 and show the screensaver.
        /// </summary>
        private int CountSecond;

        public MainView()
        {
            InitializeComponent();
            StateChanged += MainView_StateChanged;
            Loaded += new RoutedEventHandler(MainView_Loaded);
            Closed += MainView_Closed;
            MouseMove += new System.Windows.Input.MouseEventHandler(MainView_MouseMove);
            _workstationModel =
               Container.GetExportedValue<IDataService>().GetCurrentWorkstationModel();
            if (_workstationModel != null && _workstationModel.UseClientScreen)
            {
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // The lookup runs five seconds after construction, so the timer starts no
                        // earlier than that.
                        Thread.Sleep(5000);
                        // The client screen is looked up by this machine's MAC address; a null
                        // result means no timer and no screensaver.
                        var clientScreenInfo = Container.GetExportedValue<IDataService>().GetClientScreen(ManagementHelper.GetMacAddress());
                        if (clientScreenInfo != null && !_isClosed)
                        {
                            _screenSaverCounTimer = new System.Timers.Timer(5000);
                            // Every tick calls SetIsShowScreenSaver, passing true once the
                            // threshold is reached and false before it.
                            _screenSaverCounTimer.Elapsed += new ElapsedEventHandler((send, e) =>
                            {
                                CountSecond += 5;
                                if (CountSecond >= clientScreenInfo.ScreensaverTime)
                                    doubleScreenModule.SetIsShowScreenSaver(true);
                                else
                                    doubleScreenModule.SetIsShowScreenSaver(false);
                            });
                            _screenSaverCounTimer.Enabled = true;
                            _screenSaverCounTimer.Start();
                        }
                    }
                    catch (Contract.CustomException.ApiException apiexp)
                    {
                        // API errors are only shown to the user; other exceptions below are shown
                        // and also written to the system error log.
                        LantatoDialog.ShowApiMessage(apiexp);
                    }
                    catch (Exception exp)
                    {
                        LantatoDialog.ShowExceptionMessage(exp);
                        Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exp);
                    }
                });
            }
        }

        private void MainView_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (_workstationModel != null && _workstationModel.UseClientScreen)
            {
                // Any mouse movement over the window restarts the idle count from zero and hides
                // the screensaver at once.
                CountSecond = 0;
                doubleScreenModule.SetIsShowScreenSaver(false);
            }
        }

        private void MainView_Closed(object sender, EventArgs e)
        {
            // Stopped with the window, as the clock and business-day timers are, so after a
            // re-login only the new window's timer drives the screensaver; one not made yet is not made.
            _isClosed = true;
            if (_screenSaverCounTimer != null)
            {
                _screenSaverCounTimer.Enabled = false;
                _screenSaverCounTimer.Close();
                _screenSaverCounTimer.Dispose();
            }
        }

        private void MainView_Loaded(object sender, RoutedEventArgs e)
        {
            // Called once on load so the button visibility matches the starting window state.
            MainView_StateChanged(null, null);
        }

        private void MainView_StateChanged(object sender, EventArgs e)
        {
            // Normal shows the maximize button; Maximized or Minimized shows the restore button
            // instead.
            if (WindowState == WindowState.Normal)
            {
                this.MaxButton.Visibility = Visibility.Visible;
                this.NormalButton.Visibility = Visibility.Hidden;
            }
            else
            {
                this.MaxButton.Visibility = Visibility.Hidden;
                this.NormalButton.Visibility = Visibility.Visible;
            }
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Minimize, restore and maximize are three separate handlers; the StateChanged handler
            // then swaps the button visibility.
            this.WindowState = WindowState.Minimized;
        }

        private void ButtonBase_OnClick1(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Normal;
        }

        private void ButtonBase_OnClick2(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Maximized;
        }

        private void UserLantatoComboBox_OnMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }

        private void LockPasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((ViewModel.MainViewModel)DataContext).Password = LockPasswordBox.Password;
        }

        private void LockPanel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // 每次锁定都从空密码开始
            LockPasswordBox.Clear();
        }

        private void LantatoWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var theme = Container.GetExportedValue<IResourceService>().GetTheme();
            // Only the exact value "Yellow" selects the yellow assets; any other theme, including
            // null, falls to the default branch.
            switch (theme)
            {
                case "Yellow":
                    // The logo uses a path relative to this view, while the window icon is loaded
                    // through an application pack URI.
                    logoImage.Source = new BitmapImage(new Uri("../Resources/Image/logo-Yellow.png", UriKind.Relative));
                    Icon = BitmapFrame.Create(new Uri("pack://application:,,,/icon-Yellow.ico", UriKind.RelativeOrAbsolute));
                    break;
                default:
                    logoImage.Source = new BitmapImage(new Uri("../Resources/Image/logo.png", UriKind.Relative));
                    Icon = BitmapFrame.Create(new Uri("pack://application:,,,/icon.ico", UriKind.RelativeOrAbsolute));
                    break;
            }
        }
    }
}
