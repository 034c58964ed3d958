/*
 * Drives the main point-of-sale window. It loads the signed-in user, the workstation and the card
 * reader details, decides which sales areas (ticket, goods, member, more) are offered, and swaps
 * the module views shown in its left, right, whole and other regions. Module views and services
 * are fetched from Global.Container on demand. Setting a show-flag property is what loads the
 * matching views, so InitData's flag assignments and the key handlers both drive the layout
 * through those setters. InitData must be called after construction: it starts two one-minute
 * timers, one refreshing the clock text and one polling whether the business day is still open,
 * and Cleanup stops and disposes both. Logout, close and the business-day check share one ending
 * sequence: release all held schedule seats, log the workstation out by MAC address, then either
 * return to login or kill the process.
 */
using SolnoVo.Contract;
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.More;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SolnoVo.Modules.Main.ViewModel
{
    /// <summary>
    /// View model for the main window. Its view-selection properties are cross-linked: the
    /// LeftView, RightView and WholeView setters toggle IsShowWholeView and IsShowOtherView, and
    /// the area flags (IsShowTicket, IsShowGood, IsShowMember, IsShowMore) assign those views when
    /// turned on. Setting one area flag does not clear the others anywhere in this class.
    /// </summary>
    public class MainViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Fires every 60 s once InitData starts it and rewrites SystemTime. No synchronizing
        /// object is set, so Elapsed runs on a thread-pool thread.
        /// </summary>
        private Timer _systemTimeTimer;
        /// <summary>
        /// The more, menu and member-menu flags start true, so those entries show before InitData
        /// runs. The ticket and goods menus start hidden until the workstation's usage scenarios
        /// enable them.
        /// </summary>
        private bool _isShowMoreMenu = true;
        private bool _isShowMenu = true;
        private bool _isShowHoverKeyboard;
        private string _cinemaName;
        private string _cinemaCode;
        private string _accountId;
        private string _realName;
        private string _workstationName;
        private string _mediaType;
        private bool _isShowMemberMenu = true;
        private string _systemTime;
        private bool _isShowTicket;
        private bool _isShowGood;
        private bool _isShowMember;
        private bool _isShowMore;
        private bool _isShowTicketMenu;
        private bool _isShowGoodMenu;
        private bool _isLocking;
        private object _leftView;
        private object _rightView;
        private object _wholeView;
        /// <summary>
        /// The left and right regions start visible and the whole-view region hidden, which is the
        /// ticket/goods layout.
        /// </summary>
        private bool _isShowLeftView = true;
        private bool _isShowRightView = true;
        private bool _isShowWholeView;
        private string _password;
        private bool _isShowOtherView;
        private object _otherView;
        private object _leftGoodView;
        private bool _isShowLeftGoodView;
        private object _view;
        private ComboBoxItem _selectedUserMenu;
        private bool _isShowSeatDirectButton;
        /// <summary>
        /// Polls the business-day state every 60 s. Its handler stops it while working and restarts
        /// it only when the day is still open.
        /// </summary>
        private Timer _checkShiftTimer;

        /// <summary>
        /// Reads the user's display settings once at construction: the hover keyboard, the
        /// seat-direct button and whether to open maximized. A failure is shown and logged and
        /// leaves these properties at their defaults, so construction still completes.
        /// </summary>
        public MainViewModel()
        {
            try
            {
                UserSettingModel userSettingModel = Global.Container.GetExportedValue<IDataService>().GetUserSettingModel(true);
                IsShowHoverKeyboard = userSettingModel.IsShowHoverKeyboard;
                IsShowSeatDirectButton = userSettingModel.IsShowSeatDirectButton;
                if (userSettingModel.IsAutoMaximized)
                {
                    WindowState = WindowState.Maximized;
                }
                else
                {
                    WindowState = WindowState.Normal;
                }
            }
            catch (Exception ex)
            {
                LantatoDialog.ShowExceptionMessage(ex);
                Global.Container.GetExportedValue<Contract.Interface.LogService.ILogService>().WriteSystemErrorLog(ex);
            }
        }

        /// <summary>
        /// Must run after construction, before the window is used. It sets up the clock and
        /// business-day timers, fills the user and workstation labels, picks the offered menus and
        /// the opening page, and releases seats recorded in XML. The finally block always clears
        /// IsBusy, including after the early return for an unconfigured workstation and after an
        /// exception.
        /// </summary>
        public void InitData()
        {
            try
            {
                // Reset to visible on every call, then hidden only when the product type is
                // exactly "Customize" (ordinal, case-sensitive comparison).
                IsShowMemberMenu = true;
                var productSettingModel = Global.Container.GetExportedValue<IDataService>().GetProductSettingModel();
                if (productSettingModel.Type == "Customize")
                {
                    IsShowMemberMenu = false;
                }
                // Set once right away so the clock shows before the first tick 60 s later. The
                // format is a four-digit year, month and day, then 24-hour hours and minutes.
                SystemTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                _systemTimeTimer = new Timer(60000.0);
                _systemTimeTimer.Elapsed += delegate
                {
                    SystemTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                };
                _systemTimeTimer.Enabled = true;
                _systemTimeTimer.Start();
                _checkShiftTimer = new Timer(60000.0);
                _checkShiftTimer.Elapsed += delegate
                {
                    // Stopping first keeps checks from overlapping while this handler waits on the
                    // server or on a modal dialog, either of which can take longer than the 60 s
                    // interval.
                    _checkShiftTimer.Stop();
                    // Defaults to open. If the check throws, the error is reported and polling
                    // carries on instead of forcing a logout. An ApiException is only shown; any
                    // other exception is also logged.
                    bool isBusinessDayOpen = true;
                    try
                    {
                        isBusinessDayOpen = Global.Container.GetExportedValue<Contract.Interface.DataService.IDataService>().CheckBussinessDate();
                    }
                    catch (Contract.CustomException.ApiException apiEx)
                    {
                        LantatoDialog.ShowApiMessage(apiEx);
                    }
                    catch (Exception ex)
                    {
                        Global.Container.GetExportedValue<Contract.Interface.LogService.ILogService>().WriteSystemErrorLog(ex);
                        LantatoDialog.ShowExceptionMessage(ex);
                    }
                    // Day closed: the handler forces the same end-of-session sequence as
                    // OnLogoutCommand and does not restart the timer.
                    if (!isBusinessDayOpen)
                    {
                        // The dialog is shown with a single button. Only a No result leads to the
                        // shift balance view before the sign-out continues.
                        if (LantatoDialog.ShowMutiMessage(ResourceHelper.ToResourceString("营业日已结束提示"), ResourceHelper.ToResourceString("营业日已结束提示2"), "", "", MessageBoxButton.OK, new string[]
                        {
                            ResourceHelper.ToResourceString("退出")
                        }, null, false) == MessageBoxResult.No)
                        {
                            Global.Container.GetExportedValue<Contract.Interface.Modules.IMoreModule>().ShowShiftBalanceView();
                        }
                        // ShutdownMode is changed on the UI thread because this handler runs on a
                        // timer thread. OnExplicitShutdown keeps the application alive when the
                        // main window closes, so the login module can show its view again.
                        DispatcherHelper.UIDispatcher.Invoke(new Action(delegate
                        {
                            Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                        }), new object[0]);
                        // Seat release runs before the server logout. A Logout failure is shown
                        // (and logged unless it is an ApiException) but does not stop the
                        // sign-out.
                        Global.Container.GetExportedValue<Contract.Interface.Modules.ITicketModule>().ReleaseAllScheduleSeats();
                        try
                        {
                            Global.Container.GetExportedValue<IDataService>().Logout(ManagementHelper.GetMacAddress());
                        }
                        catch (Contract.CustomException.ApiException apiEx)
                        {
                            LantatoDialog.ShowApiMessage(apiEx);
                        }
                        catch (Exception ex)
                        {
                            Global.Container.GetExportedValue<Contract.Interface.LogService.ILogService>().WriteSystemErrorLog(ex);
                            LantatoDialog.ShowExceptionMessage(ex);
                        }
                        // CloseWindow and the login module's Logout touch UI, so they run
                        // synchronously on the UI dispatcher rather than on this timer thread.
                        DispatcherHelper.UIDispatcher.Invoke(new Action(delegate
                        {
                            CloseWindow();
                            Global.Container.GetExportedValue<Contract.Interface.Modules.ILoginModule>().Logout();
                        }), new object[0]);
                        return;
                    }
                    _checkShiftTimer.Start();
                };
                _checkShiftTimer.Enabled = true;
                _checkShiftTimer.Start();
                // UserModel is kept after InitData because the unlock check compares against its
                // Password.
                UserModel = Global.Container.GetExportedValue<IDataService>().GetUserModel();
                AccountId = UserModel.Account;
                RealName = UserModel.RealName;
                CinemaName = UserModel.CinemaName;
                CinemaCode = UserModel.CinemaId;
                // The workstation may be null. The name is then left unchanged, and the menu logic
                // below treats the workstation as unconfigured.
                WorkstationModel currentWorkstationModel = Global.Container.GetExportedValue<IDataService>().GetCurrentWorkstationModel();
                if (currentWorkstationModel != null)
                {
                    WorkstationName = currentWorkstationModel.WorkstationName;
                }
                // The card reader type is resolved once here; GetMediaType holds the mapping.
                MediaType = GetMediaType();
                // An unregistered workstation, or one with no Id or no usage scenarios, gets
                // neither sales menu and lands on the member page. The return also skips releasing
                // seats from the XML record, while finally still clears IsBusy.
                if (currentWorkstationModel == null || string.IsNullOrWhiteSpace(currentWorkstationModel.Id) || string.IsNullOrWhiteSpace(currentWorkstationModel.UsageScenarios))
                {
                    IsShowTicketMenu = false;
                    IsShowGoodMenu = false;
                    IsShowMember = true;
                    return;
                }
                else
                {
                    // UsageScenarios is matched by substring: any value containing "Y" enables
                    // tickets and any value containing "N" enables goods, so "YN" enables both.
                    if (currentWorkstationModel.UsageScenarios.Contains("Y"))
                    {
                        IsShowTicketMenu = true;
                    }
                    if (currentWorkstationModel.UsageScenarios.Contains("N"))
                    {
                        IsShowGoodMenu = true;
                    }
                    // The opening page prefers ticket, then goods, then member, so with "YN" the
                    // ticket view opens. Assigning these flags is what loads the views, through
                    // their setters.
                    if (IsShowTicketMenu)
                    {
                        IsShowTicket = true;
                    }
                    else if (IsShowGoodMenu)
                    {
                        IsShowGood = true;
                    }
                    else
                    {
                        IsShowMember = true;
                    }
                }
                // Runs only for a configured workstation, after the opening view has been chosen.
                Global.Container.GetExportedValue<Contract.Interface.Modules.ITicketModule>().ReleaseScheduleSeatsByXml();
            }
            catch (Exception ex)
            {
                LantatoDialog.ShowExceptionMessage(ex);
                Global.Container.GetExportedValue<Contract.Interface.LogService.ILogService>().WriteSystemErrorLog(ex);
            }
            finally
            {
                base.IsBusy = false;
            }
        }

        /// <summary>
        /// Stops and disposes both timers. The null checks allow Cleanup to run before InitData has
        /// created them. A tick already running on a pool thread may still finish after this
        /// returns.
        /// </summary>
        public override void Cleanup()
        {
            if (_systemTimeTimer != null)
            {
                _systemTimeTimer.Enabled = false;
                _systemTimeTimer.Close();
                _systemTimeTimer.Dispose();
            }
            if (_checkShiftTimer != null)
            {
                _checkShiftTimer.Enabled = false;
                _checkShiftTimer.Close();
                _checkShiftTimer.Dispose();
            }
        }

        /// <summary>
        /// Each command getter builds a new RelayCommand on every read. Bindings read once, but
        /// code that calls Execute through the property, as SelectedUserMenu does, gets a fresh
        /// instance each time.
        /// </summary>
        public ICommand LogoutCommand
        {
            get
            {
                return new RelayCommand(OnLogoutCommand);
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                return new RelayCommand(OnCloseCommand);
            }
        }

        public ICommand LockCommand
        {
            get
            {
                return new RelayCommand(OnLockCommand);
            }
        }

        public ICommand UnLockCommand
        {
            get
            {
                // Unlock is enabled only while Password holds non-whitespace text (see
                // OnCanUnLockCommand).
                return new RelayCommand(OnUnLockCommand, OnCanUnLockCommand);
            }
        }

        public ICommand SettingCommand
        {
            get
            {
                return new RelayCommand(OnSettingCommand);
            }
        }

        public ICommand CallSystemKeyboardCommand
        {
            get
            {
                return new RelayCommand(OnCallSystemKeyboardCommand);
            }
        }

        public ICommand RefleshCommand
        {
            get
            {
                return new RelayCommand(OnRefleshCommand);
            }
        }

        public ICommand KeyDownCommand
        {
            get
            {
                // Bound to the window's key-down events. The handler receives the raw KeyEventArgs
                // and does not mark them handled.
                return new RelayCommand<KeyEventArgs>(OnKeyDown);
            }
        }

        public ICommand AliCareCommand
        {
            get
            {
                return new RelayCommand(OnAliCareCommand);
            }
        }

        /// <summary>
        /// Gets a URL from the data service's GetAliMeUrl and hands it to Process.Start, which
        /// passes it to the shell to open.
        /// </summary>
        private void OnAliCareCommand()
        {
            string aliMeUrl = Global.Container.GetExportedValue<IDataService>().GetAliMeUrl();
            System.Diagnostics.Process.Start(aliMeUrl);
        }

        /// <summary>
        /// Function-key shortcuts. F5 and F6 open the refund and pick-ticket pages in the whole
        /// view, F7 switches to goods, F8 and F9 open member card management and recharge, and F10
        /// opens the pull-money view. Each key is gated by a rights code, and a missing right
        /// silently does nothing. F11, F12 and all other keys are ignored.
        /// </summary>
        private void OnKeyDown(KeyEventArgs e)
        {
            // WPF reports F10 as Key.System with the real key in SystemKey.
            switch (e.Key == Key.System ? e.SystemKey : e.Key)
            {
            case Key.F5:
            {
                // F5 alone goes through the login module's CheckAuthorization rather than
                // CheckUserRights, passing false and null as its further arguments.
                if (Global.Container.GetExportedValue<Contract.Interface.Modules.ILoginModule>().CheckAuthorization("POS_OTHERS_TICKET_REFUND", false, null))
                {
                    object refundTicketView = Global.Container.GetExportedValue<ITicketModule>().GetRefundTicketView(null);
                    Global.Container.GetExportedValue<IMainModule>().SetWholeView(refundTicketView);
                    return;
                }
                return;
            }
            case Key.F6:
            {
                if (!Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_OTHERS_TICKET_PICK"))
                {
                    return;
                }
                object pickTicketView = Global.Container.GetExportedValue<ITicketModule>().GetPickTicketView(false, null);
                Global.Container.GetExportedValue<IMainModule>().SetWholeView(pickTicketView);
                return;
            }
            case Key.F7:
                // Reads the backing field, so F7 works only when the workstation enabled the goods
                // menu. When IsShowGood is already true, the setter sees no change and nothing
                // reloads.
                if (_isShowGoodMenu)
                {
                    IsShowGood = true;
                    return;
                }
                return;
            case Key.F8:
            {
                if (!Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_MEMBER_MANAGER"))
                {
                    return;
                }
                Global.Container.GetExportedValue<IMemberModule>().GoCardManageView();
                return;
            }
            case Key.F9:
            {
                if (!Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_MEMBER_RECHARGE"))
                {
                    return;
                }
                Global.Container.GetExportedValue<IMemberModule>().GoRechargeView();
                return;
            }
            case Key.F10:
            {
                if (!Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_OTHERS_PULL_MONEY"))
                {
                    return;
                }
                Global.Container.GetExportedValue<IMoreModule>().ShowPullMoneyView();
                return;
            }
            case Key.F11:
            case Key.F12:
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// Clears the main cache and reloads schedule and goods data on a pool thread while IsBusy
        /// shows progress. IsBusy is cleared in finally even when a reload throws. The modules are
        /// fetched with GetExportedValueOrDefault, so a missing ticket or goods module is simply
        /// skipped.
        /// </summary>
        private void OnRefleshCommand()
        {
            base.IsBusy = true;
            Task.Factory.StartNew(delegate
            {
                try
                {
                    Global.Container.GetExportedValue<IDataService>().ClearMainCache();
                    ITicketModule ticketModule = Global.Container.GetExportedValueOrDefault<ITicketModule>();
                    if (ticketModule != null)
                    {
                        ticketModule.RefleshSchedule();
                    }
                    IGoodModule goodModule = Global.Container.GetExportedValueOrDefault<IGoodModule>();
                    if (goodModule != null)
                    {
                        goodModule.RefleshGoodInfo();
                    }
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Global.Container.GetExportedValue<Contract.Interface.LogService.ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    base.IsBusy = false;
                }
            });
        }

        private void OnCallSystemKeyboardCommand()
        {
            ManagementHelper.CallSystemKeyboard(null);
        }

        private void OnSettingCommand()
        {
            Global.Container.GetExportedValue<IMoreModule>().ShowSettingViewView();
        }

        /// <summary>
        /// CanExecute for unlock. Blank or whitespace input disables the button, so an empty
        /// password is never compared.
        /// </summary>
        private bool OnCanUnLockCommand()
        {
            return !string.IsNullOrWhiteSpace(Password);
        }

        private void OnUnLockCommand()
        {
            // Compared against the password held in UserModel from login or the last password
            // change, with no server call. A wrong entry keeps the screen locked and shows a
            // message.
            if (Password == UserModel.Password)
            {
                // Clearing the entry before unlocking leaves the field empty for the next lock and
                // turns unlock off again through OnCanUnLockCommand.
                Password = "";
                IsLocking = false;
                return;
            }
            LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("密码不正确"), "", MessageBoxButton.OK, null, null, true);
        }

        /// <summary>
        /// Locks only on a Yes result; any other result, including dismissing the dialog, leaves
        /// the screen as it is. The IsLocking setter then hides the menu.
        /// </summary>
        private void OnLockCommand()
        {
            if (LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("锁定帐号?"), "", MessageBoxButton.YesNo, new string[]
            {
                ResourceHelper.ToResourceString("锁定"), 
                ResourceHelper.ToResourceString("取消")
            }, null, true) != MessageBoxResult.Yes)
            {
                return;
            }
            IsLocking = true;
        }

        /// <summary>
        /// Closes the application after the same end-of-session steps as logout, then kills the
        /// process instead of returning to login. Users holding the POS_SHFIT_NOT_ALLOW_SETTLEMENT
        /// right get a two-choice prompt. Everyone else gets a three-choice prompt whose Cancel
        /// result leads to the shift balance view.
        /// </summary>
        private void OnCloseCommand()
        {
            if (Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_SHFIT_NOT_ALLOW_SETTLEMENT"))
            {
                MessageBoxResult messageBoxResult = LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("关闭凤凰云智?"), "", MessageBoxButton.YesNo, new string[]
                {
                    ResourceHelper.ToResourceString("关闭"),
                    ResourceHelper.ToResourceString("取消")
                }, null, true);
                // No or None (dialog dismissed) abandons the close; any other result continues.
                if (messageBoxResult == MessageBoxResult.No || messageBoxResult == MessageBoxResult.None)
                {
                    return;
                }
            }
            else
            {
                MessageBoxResult messageBoxResult;
                string text;
                // Loop for the three-choice prompt. No or None cancels everything, and any other
                // non-Cancel result closes at once. Cancel checks for other accounts signed in on
                // this machine's MAC address: none means go on to shift balance, while a message
                // means ask whether to force them off. OK forces the logout and continues;
                // declining shows the first prompt again.
                while (true)
                {
                    messageBoxResult = LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("关闭凤凰云智?"), "", MessageBoxButton.YesNoCancel, new string[]
                    {
                        ResourceHelper.ToResourceString("关闭"),
                        ResourceHelper.ToResourceString("取消"),
                        ResourceHelper.ToResourceString("下班结余")
                    }, null, true);
                    if (messageBoxResult == MessageBoxResult.No || messageBoxResult == MessageBoxResult.None)
                    {
                        return;
                    }
                    if (messageBoxResult != MessageBoxResult.Cancel)
                    {
                        break;
                    }
                    // A non-empty string is the message to show the user; null or empty means no
                    // other account is online.
                    text = Global.Container.GetExportedValue<IDataService>().ExistOtherAccountPosOnline(ManagementHelper.GetMacAddress());
                    if (string.IsNullOrEmpty(text))
                    {
                        break;
                    }
                    if (LantatoDialog.ShowMessage(text, "", MessageBoxButton.OKCancel, new string[]
                    {
                        ResourceHelper.ToResourceString("确定"),
                        ResourceHelper.ToResourceString("取消")
                    }, null, true) == MessageBoxResult.OK)
                    {
                        Global.Container.GetExportedValue<IDataService>().ForceLogoutOtherPosAccount(ManagementHelper.GetMacAddress());
                        break;
                    }
                }
                // Shift balance must report success for the close to continue; a false result
                // keeps the application running.
                if (messageBoxResult == MessageBoxResult.Cancel && !Global.Container.GetExportedValue<IMoreModule>().ShowShiftBalanceView())
                {
                    return;
                }
            }
            // From here on nothing aborts: a Logout failure is shown and logged, but the process
            // is still killed.
            Global.Container.GetExportedValue<ITicketModule>().ReleaseAllScheduleSeats();
            try
            {
                Global.Container.GetExportedValue<IDataService>().Logout(ManagementHelper.GetMacAddress());
            }
            catch (Contract.CustomException.ApiException apiEx)
            {
                LantatoDialog.ShowApiMessage(apiEx);
            }
            catch (Exception ex)
            {
                Global.Container.GetExportedValue<Contract.Interface.LogService.ILogService>().WriteSystemErrorLog(ex);
                LantatoDialog.ShowExceptionMessage(ex);
            }
            // Kill ends the process immediately, so no window-closing or application-exit handlers
            // run after this line.
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Uses the same prompt and shift-balance flow as OnCloseCommand. It differs only at the
        /// end, where it closes this window and hands control to the login module instead of
        /// killing the process.
        /// </summary>
        private void OnLogoutCommand()
        {
            if (Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_SHFIT_NOT_ALLOW_SETTLEMENT"))
            {
                MessageBoxResult messageBoxResult = LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("退出登录?"), "", MessageBoxButton.YesNo, new string[]
                {
                    ResourceHelper.ToResourceString("退出"),
                    ResourceHelper.ToResourceString("取消")
                }, null, true);
                if (messageBoxResult == MessageBoxResult.No || messageBoxResult == MessageBoxResult.None)
                {
                    return;
                }
            }
            else
            {
                MessageBoxResult messageBoxResult;
                string text;
                while (true)
                {
                    messageBoxResult = LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("退出登录?"), "", MessageBoxButton.YesNoCancel, new string[]
                    {
                        ResourceHelper.ToResourceString("退出"),
                        ResourceHelper.ToResourceString("取消"),
                        ResourceHelper.ToResourceString("下班结余")
                    }, null, true);
                    if (messageBoxResult == MessageBoxResult.No || messageBoxResult == MessageBoxResult.None)
                    {
                        return;
                    }
                    if (messageBoxResult != MessageBoxResult.Cancel)
                    {
                        break;
                    }
                    text = Global.Container.GetExportedValue<IDataService>().ExistOtherAccountPosOnline(ManagementHelper.GetMacAddress());
                    if (string.IsNullOrEmpty(text))
                    {
                        break;
                    }
                    if (LantatoDialog.ShowMessage(text, "", MessageBoxButton.OKCancel, new string[]
                    {
                        ResourceHelper.ToResourceString("确定"),
                        ResourceHelper.ToResourceString("取消")
                    }, null, true) == MessageBoxResult.OK)
                    {
                        Global.Container.GetExportedValue<IDataService>().ForceLogoutOtherPosAccount(ManagementHelper.GetMacAddress());
                        break;
                    }
                }
                if (messageBoxResult == MessageBoxResult.Cancel && !Global.Container.GetExportedValue<IMoreModule>().ShowShiftBalanceView())
                {
                    return;
                }
            }
            // Set before CloseWindow so closing the main window does not end the application
            // before the login view appears.
            Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            Global.Container.GetExportedValue<ITicketModule>().ReleaseAllScheduleSeats();
            try
            {
                Global.Container.GetExportedValue<IDataService>().Logout(ManagementHelper.GetMacAddress());
            }
            catch (Contract.CustomException.ApiException apiEx)
            {
                LantatoDialog.ShowApiMessage(apiEx);
            }
            catch (Exception ex)
            {
                Global.Container.GetExportedValue<Contract.Interface.LogService.ILogService>().WriteSystemErrorLog(ex);
                LantatoDialog.ShowExceptionMessage(ex);
            }
            // CloseWindow comes before ILoginModule.Logout; the login module then takes over the
            // application without this window.
            CloseWindow();
            Global.Container.GetExportedValue<Contract.Interface.Modules.ILoginModule>().Logout();
        }

        public bool IsShowMenu
        {
            get
            {
                return _isShowMenu;
            }
            set
            {
                if (_isShowMenu != value)
                {
                    _isShowMenu = value;
                    RaisePropertyChanged(() => IsShowMenu);
                }
            }
        }

        public bool IsShowHoverKeyboard
        {
            get
            {
                return _isShowHoverKeyboard;
            }
            set
            {
                if (_isShowHoverKeyboard != value)
                {
                    _isShowHoverKeyboard = value;
                    RaisePropertyChanged(() => IsShowHoverKeyboard);
                }
            }
        }

        public object View
        {
            get
            {
                return _view;
            }
            set
            {
                if (_view != value)
                {
                    _view = value;
                    RaisePropertyChanged(() => View);
                }
            }
        }

        public string Version
        {
            get
            {
                string result;
                if (File.Exists("SolnoVo.exe"))
                {
                    result = AssemblyName.GetAssemblyName("SolnoVo.exe").Version.ToString(3);
                }
                else
                {
                    result = "1.0.0";
                }
                return result;
            }
        }

        /// <summary>
        /// Set by InitData. OnUnLockCommand reads its Password, so unlocking before InitData has
        /// run would dereference a null UserModel.
        /// </summary>
        public UserModel UserModel { get; set; }

        /// <summary>
        /// Acts as a menu dispatcher: picking an item runs the action named by its Tag ("Lock",
        /// "Logout" or "Password"), while other tags and a null item do nothing. The chosen item is
        /// not stored, and no change notification is raised.
        /// </summary>
        public ComboBoxItem SelectedUserMenu
        {
            get
            {
                return _selectedUserMenu;
            }
            set
            {
                if (value != null)
                {
                    string tag;
                    if ((tag = value.Tag.ToString()) == null)
                    {
                        return;
                    }
                    if (tag != "Lock")
                    {
                        if (tag != "Logout")
                        {
                            if (tag != "Password")
                            {
                                return;
                            }
                            Global.Container.GetExportedValue<IMoreModule>().ShowModifyPasswordView();
                            return;
                        }
                    }
                    else
                    {
                        // Goes through the command property, so the lock confirmation dialog still
                        // runs.
                        LockCommand.Execute(null);
                        return;
                    }
                    // Reached only for the "Logout" tag.
                    LogoutCommand.Execute(null);
                }
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                if (_password != value)
                {
                    _password = value;
                    RaisePropertyChanged(() => Password);
                }
            }
        }

        public object LeftGoodView
        {
            get
            {
                return _leftGoodView;
            }
            set
            {
                if (_leftGoodView != value)
                {
                    _leftGoodView = value;
                    RaisePropertyChanged(() => LeftGoodView);
                }
            }
        }

        public bool IsShowLeftGoodView
        {
            get
            {
                return _isShowLeftGoodView;
            }
            set
            {
                if (_isShowLeftGoodView != value)
                {
                    _isShowLeftGoodView = value;
                    RaisePropertyChanged(() => IsShowLeftGoodView);
                }
            }
        }

        /// <summary>
        /// Always sets IsShowOtherView, even when the same view is assigned again, so reassigning
        /// shows the other region again.
        /// </summary>
        public object OtherView
        {
            get
            {
                return _otherView;
            }
            set
            {
                if (_otherView != value)
                {
                    _otherView = value;
                    RaisePropertyChanged(() => OtherView);
                }
                IsShowOtherView = true;
            }
        }

        /// <summary>
        /// Unlike the other view setters it has no equality check. Every assignment raises the
        /// change and hides the whole and other regions, so assigning the same view still returns
        /// to the left/right layout.
        /// </summary>
        public object LeftView
        {
            get
            {
                return _leftView;
            }
            set
            {
                _leftView = value;
                RaisePropertyChanged(() => LeftView);
                IsShowWholeView = false;
                IsShowOtherView = false;
            }
        }

        /// <summary>
        /// Hides the whole and other regions only when the view actually changes; reassigning the
        /// same cart view leaves them as they are.
        /// </summary>
        public object RightView
        {
            get
            {
                return _rightView;
            }
            set
            {
                if (_rightView != value)
                {
                    _rightView = value;
                    RaisePropertyChanged(() => RightView);
                    IsShowWholeView = false;
                    IsShowOtherView = false;
                }
            }
        }

        /// <summary>
        /// Shows the whole region and hides the other region on every assignment, whether or not
        /// the view changed.
        /// </summary>
        public object WholeView
        {
            get
            {
                return _wholeView;
            }
            set
            {
                if (_wholeView != value)
                {
                    _wholeView = value;
                    RaisePropertyChanged(() => WholeView);
                }
                IsShowWholeView = true;
                IsShowOtherView = false;
            }
        }

        /// <summary>
        /// Hiding the left region also cancels the pay module's schedule selection; showing it has
        /// no side effect.
        /// </summary>
        public bool IsShowLeftView
        {
            get
            {
                return _isShowLeftView;
            }
            set
            {
                if (_isShowLeftView != value)
                {
                    _isShowLeftView = value;
                    RaisePropertyChanged(() => IsShowLeftView);
                    if (!value)
                    {
                        Global.Container.GetExportedValueOrDefault<IPayModule>().CancelSelectSchedule();
                    }
                }
            }
        }

        public bool IsShowRightView
        {
            get
            {
                return _isShowRightView;
            }
            set
            {
                if (_isShowRightView != value)
                {
                    _isShowRightView = value;
                    RaisePropertyChanged(() => IsShowRightView);
                }
            }
        }

        public bool IsShowWholeView
        {
            get
            {
                return _isShowWholeView;
            }
            set
            {
                if (_isShowWholeView != value)
                {
                    _isShowWholeView = value;
                    RaisePropertyChanged(() => IsShowWholeView);
                }
            }
        }

        public bool IsShowOtherView
        {
            get
            {
                return _isShowOtherView;
            }
            set
            {
                if (_isShowOtherView != value)
                {
                    _isShowOtherView = value;
                    RaisePropertyChanged(() => IsShowOtherView);
                }
            }
        }

        /// <summary>
        /// Locking and the menu are kept opposite: IsShowMenu follows every change of IsLocking.
        /// </summary>
        public bool IsLocking
        {
            get
            {
                return _isLocking;
            }
            set
            {
                if (_isLocking != value)
                {
                    _isLocking = value;
                    RaisePropertyChanged(() => IsLocking);
                    IsShowMenu = !_isLocking;
                }
            }
        }

        /// <summary>
        /// Turning tickets on loads the ticket index into the left region and the shopping cart
        /// into the right, both of which hide the whole view. Turning tickets off resets the ticket
        /// module's sale mode to None. Both branches run only on an actual change.
        /// </summary>
        public bool IsShowTicket
        {
            get
            {
                return _isShowTicket;
            }
            set
            {
                if (_isShowTicket != value)
                {
                    _isShowTicket = value;
                    RaisePropertyChanged(() => IsShowTicket);
                    if (_isShowTicket)
                    {
                        IsShowWholeView = false;
                        LeftView = Global.Container.GetExportedValue<ITicketModule>().GetTicketIndexView();
                        RightView = Global.Container.GetExportedValue<IPayModule>().GetShoppingCartView();
                    }
                    else
                    {
                        Global.Container.GetExportedValue<ITicketModule>().SetSaleTicketMode(SaleTicketMode.None);
                    }
                }
            }
        }

        /// <summary>
        /// Turning goods on loads the goods view and the shopping cart and calls the double-screen
        /// module's AddGood with null. Turning goods off does nothing beyond the notification.
        /// </summary>
        public bool IsShowGood
        {
            get
            {
                return _isShowGood;
            }
            set
            {
                if (_isShowGood != value)
                {
                    _isShowGood = value;
                    RaisePropertyChanged(() => IsShowGood);
                    if (value)
                    {
                        IsShowWholeView = false;
                        LeftView = Global.Container.GetExportedValue<IGoodModule>().GetGoodView();
                        RightView = Global.Container.GetExportedValue<IPayModule>().GetShoppingCartView();
                        Global.Container.GetExportedValue<IDoubleScreenModule>().AddGood(null);
                    }
                }
            }
        }

        /// <summary>
        /// Turning member on puts the member view into the whole region, which the WholeView setter
        /// already shows. Turning member off calls the double-screen module's CancelMemberInfo.
        /// </summary>
        public bool IsShowMember
        {
            get
            {
                return _isShowMember;
            }
            set
            {
                if (_isShowMember != value)
                {
                    _isShowMember = value;
                    RaisePropertyChanged(() => IsShowMember);
                    if (value)
                    {
                        WholeView = Global.Container.GetExportedValue<IMemberModule>().GetMemberView();
                        IsShowWholeView = true;
                    }
                    else
                    {
                        Global.Container.GetExportedValue<IDoubleScreenModule>().CancelMemberInfo();
                    }
                }
            }
        }

        /// <summary>
        /// Turning more on shows the whole region first and then loads the more index into it;
        /// turning it off has no side effect.
        /// </summary>
        public bool IsShowMore
        {
            get
            {
                return _isShowMore;
            }
            set
            {
                if (_isShowMore != value)
                {
                    _isShowMore = value;
                    RaisePropertyChanged(() => IsShowMore);
                    if (_isShowMore)
                    {
                        IsShowWholeView = true;
                        WholeView = Global.Container.GetExportedValue<IMoreModule>().GetMoreIndexView();
                    }
                }
            }
        }

        /// <summary>
        /// Set from the workstation's usage scenarios in InitData; it decides whether tickets are
        /// the opening page.
        /// </summary>
        public bool IsShowTicketMenu
        {
            get
            {
                return _isShowTicketMenu;
            }
            set
            {
                if (_isShowTicketMenu != value)
                {
                    _isShowTicketMenu = value;
                    RaisePropertyChanged(() => IsShowTicketMenu);
                }
            }
        }

        /// <summary>
        /// Also read through its field by the F7 shortcut, which only switches to goods when this
        /// is true.
        /// </summary>
        public bool IsShowGoodMenu
        {
            get
            {
                return _isShowGoodMenu;
            }
            set
            {
                if (_isShowGoodMenu != value)
                {
                    _isShowGoodMenu = value;
                    RaisePropertyChanged(() => IsShowGoodMenu);
                }
            }
        }

        /// <summary>
        /// Reset to true and then cleared by InitData for the "Customize" product type.
        /// </summary>
        public bool IsShowMemberMenu
        {
            get
            {
                return _isShowMemberMenu;
            }
            set
            {
                if (_isShowMemberMenu != value)
                {
                    _isShowMemberMenu = value;
                    RaisePropertyChanged(() => IsShowMemberMenu);
                }
            }
        }

        public bool IsShowMoreMenu
        {
            get
            {
                return _isShowMoreMenu;
            }
            set
            {
                if (_isShowMoreMenu != value)
                {
                    _isShowMoreMenu = value;
                    RaisePropertyChanged(() => IsShowMoreMenu);
                }
            }
        }

        public string CinemaName
        {
            get
            {
                return _cinemaName;
            }
            set
            {
                if (_cinemaName != value)
                {
                    _cinemaName = value;
                    RaisePropertyChanged(() => CinemaName);
                }
            }
        }

        public string CinemaCode
        {
            get
            {
                return _cinemaCode;
            }
            set
            {
                if (_cinemaCode != value)
                {
                    _cinemaCode = value;
                    RaisePropertyChanged(() => CinemaCode);
                }
            }
        }

        public string AccountId
        {
            get
            {
                return _accountId;
            }
            set
            {
                if (_accountId != value)
                {
                    _accountId = value;
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }

        public string RealName
        {
            get
            {
                return _realName;
            }
            set
            {
                if (_realName != value)
                {
                    _realName = value;
                    RaisePropertyChanged(() => RealName);
                }
            }
        }

        public string WorkstationName
        {
            get
            {
                return _workstationName;
            }
            set
            {
                if (_workstationName != value)
                {
                    _workstationName = value;
                    RaisePropertyChanged(() => WorkstationName);
                }
            }
        }

        /// <summary>
        /// Compared with string.Equals, an ordinal comparison in which null equals null.
        /// </summary>
        public string MediaType
        {
            get
            {
                return _mediaType;
            }
            set
            {
                if (!string.Equals(_mediaType, value))
                {
                    _mediaType = value;
                    RaisePropertyChanged(() => MediaType);
                }
            }
        }

        public bool IsShowSeatDirectButton
        {
            get
            {
                return _isShowSeatDirectButton;
            }
            set
            {
                if (_isShowSeatDirectButton != value)
                {
                    _isShowSeatDirectButton = value;
                    RaisePropertyChanged(() => IsShowSeatDirectButton);
                }
            }
        }

        /// <summary>
        /// Written once directly by InitData and then every 60 s from the clock timer's pool
        /// thread.
        /// </summary>
        public string SystemTime
        {
            get
            {
                return _systemTime;
            }
            set
            {
                if (_systemTime != value)
                {
                    _systemTime = value;
                    RaisePropertyChanged(() => SystemTime);
                }
            }
        }

        /// <summary>
        /// Maps the card reader type to a label: IC gives "ICCard", ID gives "IDCard", and no
        /// reader or any other type gives "Unknow". Passes false to GetCardReader.
        /// </summary>
        private string GetMediaType()
        {
            ICardReader cardReader = Global.Container.GetExportedValue<ICardReaderService>().GetCardReader(false);
            if (cardReader != null)
            {
                ReaderType readerType = cardReader.ReaderType;
                if (readerType != ReaderType.IC)
                {
                    if (readerType == ReaderType.ID)
                    {
                        return "IDCard";
                    }
                }
                else
                {
                    return "ICCard";
                }
            }
            return "Unknow";
        }
    }
}
