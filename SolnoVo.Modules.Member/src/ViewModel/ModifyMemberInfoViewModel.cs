/*
 * Loads the member account for the current card and lets the user edit the name, ID number and
 * birthday. The mobile number can also be changed when the account allows it, and the changes are
 * saved with the card password. OnCardChanged clears the account and fetches it again, and the
 * Account setter copies the account's fields into the editable properties. Confirm first gets a
 * token from the card number and password. It changes the mobile through its own call when needed,
 * writes the other fields through UpdateAccountInfo, and then goes to the success view.
 */
using System;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Infrastructure.Helper;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Member.ViewModel
{
    /// <summary>
    /// 修改会员资料:取账户信息,改姓名、证件号、生日(及可改时的手机号),凭卡密码保存
    /// </summary>
    public class ModifyMemberInfoViewModel : CardOperationViewModel
    {
        private MemberAccountModel _account;
        private string _userName;
        private string _idCardNo;
        private string _birthday;
        private string _mobile;

        public ModifyMemberInfoViewModel(CardInfoModel card) : base(card, false, false)
        {
        }

        public MemberAccountModel Account
        {
            get { return _account; }
            private set
            {
                // Only when Set reports a change are the editable fields reset from the account; a
                // null account blanks them all.
                if (Set(() => Account, ref _account, value))
                {
                    UserName = value == null ? null : value.UserName;
                    IdCardNo = value == null ? null : value.IdCardNo;
                    Birthday = value == null ? null : value.Birthday;
                    Mobile = value == null ? null : value.Mobile;
                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }

        public string UserName
        {
            get { return _userName; }
            set { Set(() => UserName, ref _userName, value); }
        }

        public string IdCardNo
        {
            get { return _idCardNo; }
            // ID number and mobile are checked in CheckCanPay, so their changes refresh
            // IsConfirmEnabled; name and birthday are not checked there.
            set { if (Set(() => IdCardNo, ref _idCardNo, value)) RaisePropertyChanged(() => IsConfirmEnabled); }
        }

        /// <summary>
        /// 生日,yyyy-MM-dd
        /// </summary>
        public string Birthday
        {
            get { return _birthday; }
            set { Set(() => Birthday, ref _birthday, value); }
        }

        public string Mobile
        {
            get { return _mobile; }
            set { if (Set(() => Mobile, ref _mobile, value)) RaisePropertyChanged(() => IsConfirmEnabled); }
        }

        protected override void OnCardChanged()
        {
            var card = Card;
            // Cleared first so the previous card's data is neither shown nor saved while the new
            // lookup runs.
            Account = null;
            if (card == null) return;
            this.RunBusy(() =>
            {
                var account = _dataService.GetAccountInfo(card.CardNo);
                // The fetched account is assigned on the UI dispatcher because the setter updates
                // bound properties.
                DispatcherHelper.UIDispatcher.Invoke(new Action(() => Account = account));
            });
        }

        protected override bool CheckCanPay()
        {
            // The mobile must be valid; the ID number may be blank, but if filled it must pass the
            // ID check.
            return Card != null && _account != null && HasPassword
                && JudgeHelper.IsMobile(_mobile)
                && (string.IsNullOrWhiteSpace(_idCardNo) || JudgeHelper.IsIdCardNo(_idCardNo));
        }

        protected override void Confirm()
        {
            var card = Card;
            var account = _account;
            var password = Password;
            // The original mobile is captured before any edit so ModifyMobile receives both the
            // old and the new number.
            var oldMobile = account.Mobile;
            var mobile = _mobile;
            this.RunBusy(() =>
            {
                var token = GetToken(card.CardNo, password);
                // The mobile goes through its own call only when the account permits editing and
                // the number differs; otherwise the stored number stays on the account.
                if (account.EditMobile && mobile != oldMobile)
                {
                    _dataService.ModifyMobile(card.AccountId, oldMobile, mobile, false);
                    account.Mobile = mobile;
                }
                account.UserName = _userName;
                account.IdCardNo = _idCardNo;
                account.Birthday = _birthday;
                // The account object carries the edited fields when it is sent with the password
                // token.
                _dataService.UpdateAccountInfo(token, account);
                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                    Container.GetExportedValue<IMemberModule>().GoModifyMemberInfoSuccessView(account)));
            });
        }
    }
}
