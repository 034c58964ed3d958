/*
 * Builds the main window and its view model, and lets other modules fill its left, right, whole
 * and other regions. The view shown before the last left or whole swap is remembered with its
 * region so GoBackView can put it back. Menu flags, media type and user settings are passed
 * straight to the view model. ShowMainWindow must run first, because most members use the view
 * model it creates without a null check.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Frame;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.More;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Modules.Main.View;
using SolnoVo.Modules.Main.ViewModel;
namespace SolnoVo.Modules.Main
{
    [Export(typeof(IModule))]
    [Export(typeof(IMainModule))]
    public class MainModule : IModule, IDisposable, IMainModule
    {
        MainViewModel _mainViewModel;
        /// <summary>
        /// Holds the view shown before the last SetLeftView or SetWholeView call; _isLastWholeView
        /// says which of those two regions GoBackView puts it back into.
        /// </summary>
        private object _lastView;

        // 上一次是否为整个视图
        private bool _isLastWholeView;

        public void ShowMainWindow()
        {
            // With this mode the application exits when this window closes. LogoutBySessionTimeout
            // switches to explicit shutdown before closing it, so a logout does not end the
            // process.
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
            _mainViewModel = new MainViewModel { IsBusy = true };
            var window = new MainView { DataContext = _mainViewModel };
            // Once the window is closed (logout, business-day end) its clock and business-day
            // timers stop, so they don't run on behind the login window.
            window.Closed += (sender, e) => ((MainViewModel)window.DataContext).Cleanup();
            Application.Current.MainWindow = window;
            window.Show();
            var workStation = Container.GetExportedValue<IDataService>().GetCurrentWorkstationModel();
            // The customer-facing screen opens only when the current workstation is configured to
            // use one and it is not still open from before a logout (the call toggles it).
            if (workStation != null && workStation.UseClientScreen && !Container.GetExportedValue<IDoubleScreenModule>().IsShowDoubleScreen())
            {
                Container.GetExportedValue<IDoubleScreenModule>().ShowDoubleScreenView();
            }
            // Runs after the window is shown and the client screen check, so it acts on a view
            // model that is already bound to a visible window.
            _mainViewModel.InitData();
        }

        public string GetVersion()
        {
            return _mainViewModel.Version;
        }

        public void SetLeftView(object view)
        {
            
            if (_mainViewModel != null)
            {
                if (_mainViewModel.IsShowWholeView)
                {
                    _isLastWholeView = true;
                }
                else
                {
                    _isLastWholeView = false;
                }
                // Stores whichever region is on screen, for example the whole view with the flag
                // set when IsShowWholeView is true, before the left region is replaced.
                _lastView = _mainViewModel.IsShowWholeView ? _mainViewModel.WholeView : _mainViewModel.LeftView;
                _mainViewModel.LeftView = view;
            }
        }

        public void SetRightView(object view)
        {
            _mainViewModel.RightView = view;
        }

        public void SetWholeView(object view)
        {
            if (_mainViewModel.IsShowWholeView)
            {
                _isLastWholeView = true;
            }
            else
            {
                _isLastWholeView = false;
            }
            // Same bookkeeping as SetLeftView, but without its null guard.
            _lastView = _mainViewModel.IsShowWholeView ? _mainViewModel.WholeView : _mainViewModel.LeftView;

            _mainViewModel.WholeView = view;
        }

        public void GoBackView()
        {
            // In ticket mode the ticket module is asked for its index view before the saved view
            // is restored.
            if (_mainViewModel.IsShowTicket)
            {
                Container.GetExportedValue<ITicketModule>().GetTicketIndexView();
            }
            // The back hook runs on the UI thread, and only when the saved view is a
            // LantatoUserControl whose DataContext implements IBack.
            DispatcherHelper.UIDispatcher.Invoke((Action)(() =>
            {
                var uc = _lastView as LantatoUserControl;
                if (uc != null)
                {
                    var vm = uc.DataContext as IBack;
                    if (vm != null)
                    {
                        vm.ExecuteWhenGoBackFromOtherView();
                    }
                }
            }));

            // Restoring goes through the setters, which store the view being left as the new
            // _lastView. With A showing, SetLeftView(B) saves A, and GoBackView then shows A and
            // saves B, so a second call swaps back to B.
            if (_isLastWholeView)
            {
                SetWholeView(_lastView);
            }
            else
            {
                SetLeftView(_lastView);
            }
        }

        public void SetMediaType(ReaderType type)
        {
            // Any reader type other than IC or ID is shown as "Unknow".
            switch (type)
            {
                case ReaderType.IC:
                    _mainViewModel.MediaType = "ICCard";
                    break;
                case ReaderType.ID:
                    _mainViewModel.MediaType = "IDCard";
                    break;
                default:
                    _mainViewModel.MediaType = "Unknow";
                    break;
            }
        }

        public void SetUserSettingModel(UserSettingModel userSettingModel)
        {
            _mainViewModel.IsShowHoverKeyboard = userSettingModel.IsShowHoverKeyboard;
            _mainViewModel.IsShowSeatDirectButton = userSettingModel.IsShowSeatDirectButton;
        }

        public void SetIsPaying(bool isPaying)
        {
            // The menu is hidden for as long as a payment is in progress.
            _mainViewModel.IsShowMenu = !isPaying;
        }

        public void SetMenuButtonStatus(int type)
        {
            // 0 turns on the ticket flag and 1 the goods flag. Other values change nothing, and
            // neither flag is ever cleared here.
            if (type == 0)
            {
                _mainViewModel.IsShowTicket = true;
            }
            if (type == 1)
            {
                _mainViewModel.IsShowGood = true;
            }
        }

        public void SetOtherView(object view)
        {
            _mainViewModel.OtherView = view;
        }

        public void Dispose()
        {
            if (_mainViewModel != null)
            {
                _mainViewModel.Cleanup();
            }
        }

        public string Initialize()
        {
            // Returns null and does no setup of its own.
            return null;
        }

        public decimal Priority
        {
            get { return 10; }
        }

        public void LogoutBySessionTimeout()
        {
            // All steps run on the UI dispatcher. Shutdown mode is switched first so closing the
            // window does not exit the app, and held schedule seats are released before the
            // message appears. The window is closed and the login module logs out only when a main
            // view model exists.
            DispatcherHelper.UIDispatcher.Invoke((Action)(() =>
            {
                Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                Container.GetExportedValue<ITicketModule>().ReleaseAllScheduleSeats();
                LantatoDialog.ShowMessage("帐号正在结算".ToResourceString(), "", MessageBoxButton.OK);
                if (_mainViewModel != null)
                {
                    _mainViewModel.CloseWindow();
                    Container.GetExportedValue<ILoginModule>().Logout();
                }
            }));
        }
    }
}
