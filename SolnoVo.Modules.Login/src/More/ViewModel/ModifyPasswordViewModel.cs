/*
 * Lets a user change their own password. SaveCommand is enabled once all three fields hold
 * non-blank text. OnSaveCommand then checks that the two new entries match and that CheckPassword
 * accepts the new one, showing a message and stopping at the first failure. Only after both checks
 * pass does it call ModifySelfPassword on a background task under IsBusy. It then either shows
 * success and closes the window, or shows the error.
 */
using System;
using SolnoVo.Contract;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using System.Windows;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;

namespace SolnoVo.Modules.Login.More.ViewModel
{
    class ModifyPasswordViewModel : LantatoViewModelBase
    {
        public System.Windows.Input.ICommand SaveCommand
        {
            get
            {
                return new RelayCommand(OnSaveCommand, OnCanSaveCommand);
            }
        }

        private string _oldPassword;
        public string OldPassword
        {
            get
            {
                return _oldPassword;
            }
            set
            {
                if (_oldPassword != value)
                {
                    _oldPassword = value;
                    RaisePropertyChanged(() => OldPassword);
                }
            }
        }

        private string _newPassword;
        public string NewPassword
        {
            get
            {
                return _newPassword;
            }
            set
            {
                if (_newPassword != value)
                {
                    _newPassword = value;
                    RaisePropertyChanged(() => NewPassword);
                }
            }
        }

        private string _newSamePassword;
        public string NewSamePassword
        {
            get
            {
                return _newSamePassword;
            }
            set
            {
                if (_newSamePassword != value)
                {
                    _newSamePassword = value;
                    RaisePropertyChanged(() => NewSamePassword);
                }
            }
        }

        private bool OnCanSaveCommand()
        {
            // Whitespace-only text counts as empty, so a blank field keeps Save disabled. The
            // stricter rules are applied later, in OnSaveCommand.
            return !string.IsNullOrWhiteSpace(OldPassword) && !string.IsNullOrWhiteSpace(NewPassword) && !string.IsNullOrWhiteSpace(NewSamePassword);
        }

        private void OnSaveCommand()
        {
            // Exact, case-sensitive comparison. It runs before the format check, so a mismatched
            // pair gets only the mismatch message.
            if (NewPassword != NewSamePassword)
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("新密码输入不一致"), "", MessageBoxButton.OK);
                return;
            }

            if (!CheckPassword(NewPassword))
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("密码格式不正确必须同时包含数字及字母长度为8~32位"), "", MessageBoxButton.OK);
                return;
            }

            IsBusy = true;

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {

                    // The new password is passed first and the old one second. If the call throws,
                    // the success message and CloseWindow are skipped and the exception goes to
                    // the catch blocks.
                    Global.Container.GetExportedValue<IDataService>()
                            .ModifySelfPassword(NewPassword, OldPassword);

                    LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("修改成功"), "", MessageBoxButton.OK);
                    CloseWindow();


                }
                catch (ApiException exception)
                {
                    LantatoDialog.ShowApiMessage(exception);
                }
                catch (Exception exception)
                {
                    LantatoDialog.ShowExceptionMessage(exception);
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exception);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        /// <summary>
        /// Accepts 8 to 32 characters inclusive, with at least one ASCII letter and at least one
        /// digit 0-9; any other characters are allowed. Example: "abc12345" has 8 characters,
        /// letters and digits, and passes. "abcdefgh" fails the digit check, and "a1" fails on
        /// length.
        /// </summary>
        private bool CheckPassword(string password)
        {
            if (password.Length < 8 || password.Length > 32)
            {
                return false;
            }

            if (System.Text.RegularExpressions.Regex.Matches(password, "[a-zA-Z]").Count == 0)
            {
                return false;
            }

            if (System.Text.RegularExpressions.Regex.Matches(password, "[0-9]").Count == 0)
            {
                return false;
            }

            return true;
        }
    }
}
