/*
 * Backs a member card password change dialog. The card number, name and ID number come from the
 * constructor, and the three password inputs are checked as they change. Each password setter runs
 * its validator only when the value really changes, updates the matching tip text, stores a pass
 * flag and raises IsConfirmEnabled. Confirm sends the change through the data service on a
 * background task and sets Result and closes on success, or shows a dialog on failure, with IsBusy
 * set around the call. The data and log services are taken from the global container when the
 * object is created.
 */
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using SolnoVo.Infrastructure.LantatoViewModel;
using SolnoVo.Contract.Interface.DataService;
using GalaSoft.MvvmLight.CommandWpf;
using System.Windows.Input;
using System.Text.RegularExpressions;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Contract;
using SolnoVo.Contract.CustomException;
using System.Windows;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Contract.Interface.LogService;

namespace SolnoVo.Modules.Member.ViewModel
{
    /// <summary>
    /// 会员修改密码viewmodel
    /// </summary>
    public class ModifyPasswordViewModel:LantatoViewModelBase
    {
        /// <summary>
        /// 输入框通过标志
        /// </summary>
        bool _isOldPass, _isNewPass, _isConfirmPass;
        /// <summary>
        /// 会员卡号
        /// </summary>
        string _cardNo;
        /// <summary>
        /// 会员姓名
        /// </summary>
        string _name;
        /// <summary>
        /// 证件号码
        /// </summary>
        string _idNo;
        /// <summary>
        /// 旧密码
        /// </summary>
        string _oldPassword;
        /// <summary>
        /// 旧密码提示
        /// </summary>
        string _oldPasswordTips;
        /// <summary>
        /// 新密码
        /// </summary>
        string _newPassword;
        /// <summary>
        /// 新密码提示
        /// </summary>
        string _newPasswordTips;
        /// <summary>
        /// 确认密码
        /// </summary>
        string _confirmPassword;
        /// <summary>
        /// 确认密码提示
        /// </summary>
        string _confirmPasswordTips;

        /// <summary>
        /// 确认修改并关闭窗口
        /// </summary>
        public ICommand ConfirmCommand
        {
            get
            {
                // A new RelayCommand is built on every get, with no can-execute predicate, so the
                // command never blocks itself; IsConfirmEnabled is the separate gate a view can
                // bind to.
                return new RelayCommand(ModifyPassword);
            }
        }
        /// <summary>
        /// 取消修改并关闭窗口
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                // Cancel closes without touching Result, so Result stays false.
                return new RelayCommand(CloseWindow);
            }
        }

        /// <summary>
        /// 数据服务
        /// </summary>
        IDataService _dataService = Global.Container.GetExportedValue<IDataService>();

        /// <summary>
        /// 日志服务
        /// </summary>
        ILogService _logService = Global.Container.GetExportedValue<ILogService>();
        
        /// <summary>
        /// 构造修改密码
        /// </summary>
        /// <param name="cardNo"></param>
        /// <param name="name"></param>
        /// <param name="idNo"></param>
        public ModifyPasswordViewModel(string cardNo, string name, string idNo)
        {
            // Fields are assigned directly, so no change notifications are raised during
            // construction.
            _cardNo = cardNo;
            _name = name;
            _idNo = idNo;
        }

        /// <summary>
        /// 会员卡号
        /// </summary>
        public string CardNo
        {
            get { return _cardNo; }
            // Set raises PropertyChanged only when the new value differs from the stored one; the
            // same holds for the other setters.
            set { Set(() => CardNo, ref _cardNo, value); }
        }
        /// <summary>
        /// 会员姓名
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { Set(() => Name, ref _name, value); }
        }
        /// <summary>
        /// 证件号码
        /// </summary>
        public string IDNo
        {
            get { return _idNo; }
            set { Set(() => IDNo, ref _idNo, value); }
        }
        /// <summary>
        /// 确认按钮是否可用
        /// </summary>
        public bool IsConfirmEnabled
        {
            get
            {
                // All three flags start false, so this stays false until every password field has
                // been changed at least once and passed its check.
                return 
                    _isOldPass && _isNewPass && _isConfirmPass;
            }
        }

        /// <summary>
        /// 旧密码
        /// </summary>
        public string OldPassword
        {
            get { return _oldPassword; }
            set
            {
                // Set returns false when the value is unchanged, so re-entering the same text
                // neither revalidates nor raises IsConfirmEnabled.
                if (Set(() => OldPassword, ref _oldPassword, value))
                {
                    // For example, "12345" gives false and sets the tip, while "123456" gives true
                    // and clears it.
                    _isOldPass = ValidateOldPassword();

                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }
        /// <summary>
        /// 旧密码提示
        /// </summary>
        public string OldPasswordTips
        {
            get { return _oldPasswordTips; }
            set { Set(() => OldPasswordTips, ref _oldPasswordTips, value); }
        }

        /// <summary>
        /// 新密码
        /// </summary>
        public string NewPassword
        {
            get { return _newPassword; }
            set
            {
                if (Set(() => NewPassword, ref _newPassword, value))
                {
                    // Only the new-password flag is recomputed here, and ValidateNewPassword also
                    // compares against the confirmation, so a mismatch turns this flag false.
                    _isNewPass = ValidateNewPassword();

                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }
        /// <summary>
        /// 新密码提示
        /// </summary>
        public string NewPasswordTips
        {
            get { return _newPasswordTips; }
            set { Set(() => NewPasswordTips, ref _newPasswordTips, value); }
        }

        /// <summary>
        /// 确认密码
        /// </summary>
        public string ConfirmPassword
        {
            get { return _confirmPassword; }
            set
            {
                if (Set(() => ConfirmPassword, ref _confirmPassword, value))
                {
                    // The new password flag is recomputed as well, because its check depends on
                    // the confirmation. It runs first so that the confirmation tip set below is
                    // not cleared again.
                    if (string.IsNullOrWhiteSpace(_newPassword) == false)
                    {
                        _isNewPass = ValidateNewPassword();
                    }
                    // For example, new "123456" and confirm "123456" make both flags true, while
                    // confirm "123450" makes both false and shows the mismatch tip.
                    _isConfirmPass = ValidateConfirmPassword();

                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }
        /// <summary>
        /// 确认密码提示
        /// </summary>
        public string ConfirmPasswordTips
        {
            get { return _confirmPasswordTips; }
            set { Set(() => ConfirmPasswordTips, ref _confirmPasswordTips, value); }
        }

        /// <summary>
        /// 操作结果
        /// </summary>
        public bool Result { get; private set; }

        /// <summary>
        /// 验证旧密码
        /// </summary>
        private bool ValidateOldPassword()
        {
            // The null or whitespace check comes first because Regex.IsMatch throws on a null
            // input. The pattern requires exactly six digits.
            if (string.IsNullOrWhiteSpace(_oldPassword) || !Regex.IsMatch(_oldPassword, "^[0-9]{6}$"))
            {
                // The tip text is looked up through ResourceHelper using the literal as its key.
                this.OldPasswordTips = ResourceHelper.ToResourceString("请输入6位数字旧密码");
                return false;
            }
            else
            {
                this.OldPasswordTips = string.Empty;
                return true;
            }
        }

        /// <summary>
        /// 验证新密码
        /// </summary>
        private bool ValidateNewPassword()
        {
            if (string.IsNullOrWhiteSpace(_newPassword) || !Regex.IsMatch(_newPassword, "^[0-9]{6}$"))
            {
                // An invalid new password clears the confirmation tip, so only the new-password
                // message shows.
                this.NewPasswordTips = ResourceHelper.ToResourceString("请输入6位数新字密码");
                this.ConfirmPasswordTips = string.Empty;
                return false;
            }
            else
            {
                this.NewPasswordTips = string.Empty;
                // With no confirmation entered yet, a well-formed new password passes on its own;
                // a mismatch is judged only once a confirmation exists.
                if (string.IsNullOrWhiteSpace(_confirmPassword) == false)
                {
                    if (string.Equals(_newPassword, _confirmPassword))
                    {
                        //新密码匹配
                        this.NewPasswordTips = string.Empty;
                        this.ConfirmPasswordTips = string.Empty;
                        return true;
                    }
                    else
                    {
                        //两次新密码输入不匹配
                        this.ConfirmPasswordTips = ResourceHelper.ToResourceString("两次密码输入不一致");
                        return false;
                    }
                }
                else
                {
                    this.ConfirmPasswordTips = string.Empty;
                    return true;
                }
            }
        }

        /// <summary>
        /// 验证确认密码
        /// </summary>
        private bool ValidateConfirmPassword()
        {
            // When the new password is blank this check passes whatever the confirmation holds,
            // and the failure is left to the new-password flag.
            if (string.IsNullOrWhiteSpace(_newPassword) == false)
            {
                // string.Equals compares ordinally and is case-sensitive; for digit-only input
                // this is an exact character match.
                if (string.Equals(_confirmPassword, _newPassword))
                {
                    //新密码匹配
                    this.ConfirmPasswordTips = string.Empty;
                    return true;
                }
                else
                {
                    //两次密码输入不匹配
                    this.ConfirmPasswordTips = ResourceHelper.ToResourceString("两次密码输入不一致");
                    return false;
                }
            }
            else
            {
                this.ConfirmPasswordTips = string.Empty;
                return true;
            }
        }


        /// <summary>
        /// 执行修改密码
        /// </summary>
        void ModifyPassword()
        {
            // IsBusy is set on the calling thread before the task starts, and it is cleared in the
            // task's finally block.
            this.IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // The arguments are passed as new password, old password, card number, then
                    // two nulls. The call runs on a thread-pool thread, so Result and CloseWindow
                    // below also run off the UI thread.
                    _dataService.ModifyCardPossword(_newPassword, _oldPassword, _cardNo, null, null);
                    // Result is set before the window closes, so code that reads it after closing
                    // sees success; it stays false on cancel or failure.
                    this.Result = true;
                    CloseWindow();
                }
                catch (ApiException x)
                {
                    //提示API异常给用户
                    LantatoDialog.ShowApiMessage(x);
                }
                catch (Exception x)
                {
                    // Other exceptions are logged and their message is shown. The window stays
                    // open, so the user can try again.
                    _logService.WriteSystemErrorLog(x);
                    LantatoDialog.ShowMessage(x.Message, String.Empty, MessageBoxButton.OK);
                }
                finally
                {
                    // This runs on success and on failure alike, so the busy state is always
                    // cleared, even after the window has been closed.
                    this.IsBusy = false;
                }
            });
        }


    }
}
