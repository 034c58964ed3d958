/*
 * Resets a card's password. IsSmsReset, read from the card, decides whether a captcha is needed
 * and which service call Confirm makes. CanConfirm gates confirm on a six-digit numeric password
 * typed twice the same way, plus a non-blank captcha in SMS mode. The captcha is sent to the
 * card's mobile on request, and a successful reset sets Result before closing.
 */
using System.Text.RegularExpressions;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Infrastructure.LantatoViewModel;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Member.ViewModel
{
    /// <summary>
    /// 重置会员卡密码:可短信验证时凭验证码重置,否则直接重置
    /// </summary>
    public class ResetPasswordViewModel : LantatoViewModelBase
    {
        private readonly IDataService _dataService = Container.GetExportedValue<IDataService>();
        private readonly CardInfoModel _card;
        private string _newPassword;
        private string _confirmPassword;
        private string _captcha;

        public ResetPasswordViewModel(CardInfoModel card)
        {
            _card = card;
        }

        public string CardNo { get { return _card.CardNo; } }

        /// <summary>
        /// 用手机验证码重置
        /// </summary>
        public bool IsSmsReset { get { return _card.CanSmsModifyPassword; } }

        public string NewPassword
        {
            get { return _newPassword; }
            set { Set(() => NewPassword, ref _newPassword, value); }
        }

        public string ConfirmPassword
        {
            get { return _confirmPassword; }
            set { Set(() => ConfirmPassword, ref _confirmPassword, value); }
        }

        public string Captcha
        {
            get { return _captcha; }
            set { Set(() => Captcha, ref _captcha, value); }
        }

        public bool Result { get; private set; }

        /// <summary>
        /// Each send runs through RunBusy, so a service error is caught and reported there rather
        /// than thrown to the view.
        /// </summary>
        public ICommand SendCaptchaCommand { get { return new RelayCommand(() => this.RunBusy(() => _dataService.SendUpdatePassswordCaptcha(_card.Mobile))); } }
        public ICommand ConfirmCommand { get { return new RelayCommand(Confirm, CanConfirm); } }
        public ICommand CancelCommand { get { return new RelayCommand(CloseWindow); } }

        private bool CanConfirm()
        {
            // Exactly six digits 0 to 9 are required: "012345" passes, while "12345" and "12345a"
            // fail. The confirmation must match exactly, with case and whitespace counted.
            return _newPassword != null && Regex.IsMatch(_newPassword, "^[0-9]{6}$")
                && string.Equals(_newPassword, _confirmPassword)
                && (!IsSmsReset || !string.IsNullOrWhiteSpace(_captcha));
        }

        private void Confirm()
        {
            // Copied before the background task, so edits made while it runs aren't sent.
            var password = _newPassword;
            var captcha = _captcha;
            this.RunBusy(() =>
            {
                // The SMS path sends mobile, captcha, card number and password. The other path
                // resets by card number and mobile alone.
                if (IsSmsReset)
                    _dataService.ResetCardPassword(_card.Mobile, captcha, _card.CardNo, password);
                else
                    _dataService.ForceResetPassword(_card.CardNo, _card.Mobile, password);
                // Reached only if the service call returns. An exception is caught by RunBusy,
                // which leaves Result false and the window open.
                Result = true;
                CloseWindow();
            });
        }
    }
}
