/*
 * Abstract base view model for the member details entered when opening a card. It validates each
 * input in its setter, stores the result in a per-field pass flag, and shows the problem in a
 * matching error-message property. CheckCanPay then combines these flags. Derived classes call
 * SetRequireField to choose which of name, ID number and birth date are required, ClearCardInfo to
 * reset the form, and ValidateMenberInfo to recompute the member flags. They may override
 * GetMobileUser, which the Phone setter calls once a phone passes. Most checks apply only to
 * deposit cards and are relaxed when CanModifyMemberInfo is false.
 */
namespace SolnoVo.Modules.Member.ViewModel
{
    using SolnoVo.Contract.Models.Member;
    using SolnoVo.Infrastructure.Helper;
    using SolnoVo.Infrastructure.LantatoViewModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;

    public abstract class MemberInfoInputViewModel : PayableViewModel
    {
        /// <summary>
        /// Which of name, ID number and birth date are required. Only SetRequireField sets these,
        /// and the validators and the required-visibility getters read them.
        /// </summary>
        private bool _isNameRequire;
        private bool _isIDNoRequire;
        private bool _isBirthDateRequire;
        //校验是否通过
        private bool _isPhonePass;
        private bool _isPasswordPass;
        private bool _isConfirmPasswordPass;
        private bool _isNamePass;
        private bool _isIDNoPass;
        private bool _isBirthDatePass;
        /// <summary>
        /// True only while NewCardInfo is non-null and has a non-blank CardNo.
        /// </summary>
        private bool _isNewCardInfoPass;

        private OpenCardInfoModel _newCardInfo;
        private bool _isDepositCard;//是否储值卡
        /// <summary>
        /// When false, the ID number and phone pass outright and the name and birth-date checks
        /// cannot fail. CheckCanPay then needs only the phone flag from the member fields.
        /// </summary>
        private bool _canModifyMemberInfo;//能否修改相关信息

        /// <summary>
        /// Protected so derived classes can fill them without running setter validation. The pass
        /// flags are then not updated until ValidateMenberInfo runs.
        /// </summary>
        protected string _name;
        protected string _password;
        protected string _phone;
        protected string _idNo;
        protected string _confirmPassword;
        protected DateTime? _birthDate;

        private string _nameErrorMessage;
        private string _idTypeErrorMessage;
        private string _passwordErrorMessage;
        private string _phoneErrorMessage;
        private string _idNoErrorMessage;
        private string _confrimPasswordErrorMessage;
        private string _birthDateErrorMessage;

        public OpenCardInfoModel NewCardInfo
        {
            get { return _newCardInfo; }
            set
            {
                // Validation and the IsConfirmEnabled notification run only when Set reports a
                // changed value, so assigning the same value again does not revalidate.
                if (Set(() => NewCardInfo, ref _newCardInfo, value))
                {
                    _isNewCardInfoPass = ValidateNewCardInfo();
                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }
        public bool IsDepositCard
        {
            get { return _isDepositCard; }
            // Changing this does not revalidate any field; call ValidateMenberInfo afterwards to
            // refresh the member flags.
            set { Set(() => IsDepositCard, ref _isDepositCard, value); }
        }
        public bool CanModifyMemberInfo
        {
            get { return _canModifyMemberInfo; }
            set { Set(() => CanModifyMemberInfo, ref _canModifyMemberInfo, value); }
        }
        public string Name
        {
            get { return _name; }
            set
            {
                if (Set(() => Name, ref _name, value))
                {
                    _isNamePass = ValidateName();
                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }
        public string Password
        {
            get { return _password; }
            set
            {
                if (Set(() => Password, ref _password, value))
                {
                    _isPasswordPass = ValidatePassword();
                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }
        public string Phone
        {
            get { return _phone; }
            set
            {
                if (Set(() => Phone, ref _phone, value))
                {
                    // A changed phone turns editing on before validation, so ValidatePhone applies
                    // its deposit-card checks instead of passing outright.
                    CanModifyMemberInfo = true;
                    _isPhonePass = ValidatePhone();
                    RaisePropertyChanged(() => IsConfirmEnabled);
                    // The lookup hook fires only for a phone that passed. For a non-deposit card
                    // any phone passes, including an empty one.
                    if (_isPhonePass)
                    {
                        GetMobileUser();
                    }
                }
            }
        }
        public string IDNo
        {
            get { return _idNo; }
            set
            {
                if (Set(() => IDNo, ref _idNo, value))
                {
                    _isIDNoPass = ValidateIDNo();
                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }
        public string ConfirmPassword
        {
            get { return _confirmPassword; }
            set
            {
                if (Set(() => ConfirmPassword, ref _confirmPassword, value))
                {
                    _isConfirmPasswordPass = ValidateConfirmPassword();
                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }
        public DateTime? BirthDate
        {
            get { return _birthDate; }
            set
            {
                if (Set(() => BirthDate, ref _birthDate, value))
                {
                    _isBirthDatePass = ValidateBirthDate();
                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }
        public string NameErrorMessage
        {
            get { return _nameErrorMessage; }
            set { Set(() => NameErrorMessage, ref _nameErrorMessage, value); }
        }
        public string IDTypeErrorMessage
        {
            get { return _idTypeErrorMessage; }
            set { Set(() => IDTypeErrorMessage, ref _idTypeErrorMessage, value); }
        }
        public string PasswrodErrorMessage
        {
            get { return _passwordErrorMessage; }
            set { Set(() => PasswrodErrorMessage, ref _passwordErrorMessage, value); }
        }
        public string PhoneErrorMessage
        {
            get { return _phoneErrorMessage; }
            set { Set(() => PhoneErrorMessage, ref _phoneErrorMessage, value); }
        }
        public string IDNoErrorMessage
        {
            get { return _idNoErrorMessage; }
            set { Set(() => IDNoErrorMessage, ref _idNoErrorMessage, value); }
        }
        public string ConfirmPasswordErrorMessage
        {
            get { return _confrimPasswordErrorMessage; }
            set { Set(() => ConfirmPasswordErrorMessage, ref _confrimPasswordErrorMessage, value); }
        }
        public string BirthDateErrorMessage
        {
            get { return _birthDateErrorMessage; }
            set { Set(() => BirthDateErrorMessage, ref _birthDateErrorMessage, value); }
        }
        /// <summary>
        /// Hidden rather than Collapsed, so the required marker keeps its layout space when it is
        /// not shown.
        /// </summary>
        public Visibility NameRequrieVisibility
        {
            get { return _isNameRequire ? Visibility.Visible : Visibility.Hidden; }
        }
        public Visibility IDNoRequireVisibility
        {
            get { return _isIDNoRequire ? Visibility.Visible : Visibility.Hidden; }
        }
        public Visibility BirthDateRequireVisibility
        {
            get { return _isBirthDateRequire ? Visibility.Visible : Visibility.Hidden; }
        }
        /// <summary>
        /// Fails only when all four hold: deposit card, name required, editing allowed, and name
        /// blank (whitespace-only such as "  " counts as blank). Every other case clears the
        /// message and passes.
        /// </summary>
        private bool ValidateName()
        {
            if (_isDepositCard && _isNameRequire && string.IsNullOrWhiteSpace(_name) && _canModifyMemberInfo)
            {
                NameErrorMessage = "请输入姓名".ToResourceString();
                return false;
            }
            NameErrorMessage = string.Empty;
            return true;
        }
        private bool ValidateIDNo()
        {
            // With editing off, the ID number always passes and any earlier message is cleared.
            if (!_canModifyMemberInfo)
            {
                IDNoErrorMessage = string.Empty;
                return true;
            }
            if (_isDepositCard && _isIDNoRequire && string.IsNullOrWhiteSpace(_idNo))
            {
                IDNoErrorMessage = "请输入证件号".ToResourceString();
                return false;
            }
            // On a deposit card, a non-blank value must also satisfy JudgeHelper.IsIdCardNo even
            // when the field is optional; a blank optional value passes.
            if (_isDepositCard && !string.IsNullOrWhiteSpace(_idNo) && !JudgeHelper.IsIdCardNo(_idNo))
            {
                IDNoErrorMessage = "证件号输入错误".ToResourceString();
                return false;
            }
            IDNoErrorMessage = string.Empty;
            return true;
        }
        private bool ValidatePhone()
        {
            // With editing off, the phone passes without touching PhoneErrorMessage.
            if (!_canModifyMemberInfo)
                return true;
            if (_isDepositCard && string.IsNullOrWhiteSpace(_phone))
            {
                PhoneErrorMessage = "请输入手机号".ToResourceString();
                return false;
            }
            // Reached only with a non-blank phone on a deposit card, so IsMobile decides the rest.
            if (_isDepositCard && !JudgeHelper.IsMobile(_phone))
            {
                PhoneErrorMessage = "错误手机号".ToResourceString();
                return false;
            }
            PhoneErrorMessage = string.Empty;
            return true;
        }
        private bool ValidatePassword()
        {
            // The password must be exactly six digits 0-9: "123456" passes, while "12345" and
            // "12a456" fail. On failure the confirm message is cleared so only the password error
            // shows.
            if (string.IsNullOrWhiteSpace(_password) || !Regex.IsMatch(_password, @"^[0-9]{6}$"))
            {
                PasswrodErrorMessage = "请输入6位数字密码".ToResourceString();
                ConfirmPasswordErrorMessage = string.Empty;
                return false;
            }
            PasswrodErrorMessage = string.Empty;
            // The confirm field is re-checked here because it may have been typed first. For
            // example, with confirm "123456" already entered, setting password "123456" sets the
            // confirm flag to true without touching ConfirmPassword. A blank confirm keeps the
            // flag false.
            if (string.IsNullOrWhiteSpace(_confirmPassword))//首次输入
                _isConfirmPasswordPass = false;
            if (!string.IsNullOrWhiteSpace(_confirmPassword))
            {
                if (!string.Equals(_password, _confirmPassword))
                {
                    ConfirmPasswordErrorMessage = "两次密码输入不一致".ToResourceString();
                    _isConfirmPasswordPass = false;
                }
                else
                {
                    ConfirmPasswordErrorMessage = string.Empty;
                    _isConfirmPasswordPass = true;
                }
            }
            PasswrodErrorMessage = string.Empty;
            return true;
        }
        private bool ValidateConfirmPassword()
        {
            // A mismatch is reported only once a password exists. With a blank password any
            // confirm value passes here, and ValidatePassword re-checks it when the password is
            // set.
            if (!string.IsNullOrWhiteSpace(_password) && !string.Equals(_confirmPassword, _password))
            {
                ConfirmPasswordErrorMessage = "两次密码输入不一致".ToResourceString();
                return false;
            }
            ConfirmPasswordErrorMessage = string.Empty;
            return true;
        }
        private bool ValidateBirthDate()
        {
            // Fails only for a deposit card with birth date required, editing allowed and no date
            // chosen.
            if (_isDepositCard && _isBirthDateRequire && !_birthDate.HasValue && _canModifyMemberInfo)
            {
                BirthDateErrorMessage = "请选择生日日期".ToResourceString();
                return false;
            }
            BirthDateErrorMessage = string.Empty;
            return true;
        }
        private bool ValidateNewCardInfo()
        {
            // Null card info or a blank CardNo fails.
            return _newCardInfo != null && !string.IsNullOrWhiteSpace(_newCardInfo.CardNo);
        }

        /// <summary>
        /// Keys are matched exactly and case-sensitively by List.Contains, and null clears all
        /// three requirements. Pass flags are reset to true for optional fields and false for
        /// required ones, so required fields block CheckCanPay until validated. The visibility
        /// notifications refresh the required markers.
        /// </summary>
        protected void SetRequireField(List<string> requireFields)
        {
            if (requireFields == null)
            {
                _isNameRequire = false;
                _isIDNoRequire = false;
                _isBirthDateRequire = false;
            }
            else
            {
                _isNameRequire = requireFields.Contains("USERNAME");
                _isIDNoRequire = requireFields.Contains("CERTIFICATE");
                _isBirthDateRequire = requireFields.Contains("BIRTHDATE");
            }
            _isIDNoPass = !_isIDNoRequire;
            _isNamePass = !_isNameRequire;
            _isBirthDatePass = !_isBirthDateRequire;
            RaisePropertyChanged(() => BirthDateRequireVisibility);
            RaisePropertyChanged(() => IDNoRequireVisibility);
            RaisePropertyChanged(() => NameRequrieVisibility);
        }
        /// <summary>
        /// Assigning null through the setter sets the card flag to false when a card was present,
        /// before the inputs are wiped.
        /// </summary>
        protected void ClearCardInfo()
        {
            NewCardInfo = null;
            ClearAllInputTextWithErrorTips();
        }
        /// <summary>
        /// Writes the backing fields directly, so no setter validation or GetMobileUser call runs,
        /// then raises PropertyChanged so bound controls show empty text. All member and password
        /// flags end false, even for optional fields, until revalidated.
        /// </summary>
        private void ClearAllInputTextWithErrorTips()
        {
            //置空
            _phone = null;
            _birthDate = null;
            _password = null;
            _name = null;
            _idNo = null;
            _confirmPassword = null;
            //清空错误信息
            PhoneErrorMessage = string.Empty;
            BirthDateErrorMessage = string.Empty;
            ConfirmPasswordErrorMessage = string.Empty;
            PasswrodErrorMessage = string.Empty;
            NameErrorMessage = string.Empty;
            IDNoErrorMessage = string.Empty;
            //重置标识
            _isPasswordPass = false;
            _isConfirmPasswordPass = false;
            _isPhonePass = false;
            _isBirthDatePass = false;
            _isIDNoPass = false;
            _isNamePass = false;
            //清空输入内容
            RaisePropertyChanged(() => Phone);
            RaisePropertyChanged(() => BirthDate);
            RaisePropertyChanged(() => Password);
            RaisePropertyChanged(() => Name);
            RaisePropertyChanged(() => IDNo);
            RaisePropertyChanged(() => ConfirmPassword);
        }
        /// <summary>
        /// Hook for derived classes, called by the Phone setter after a phone passes validation; it
        /// does nothing here.
        /// </summary>
        protected virtual void GetMobileUser()
        {
        }
        protected override bool CheckCanPay()
        {
            // With editing on, a deposit card needs all four member flags; with editing off, only
            // the phone flag. Non-deposit cards ignore the member flags in both branches, but card
            // info, password and confirm must pass in every case.
            if (_canModifyMemberInfo)
            {
                return _isNewCardInfoPass //必须存在卡信息
                    && (
                    !_isDepositCard ||
                    (_isPhonePass && _isBirthDatePass && _isNamePass && _isIDNoPass)
                    ) //储值卡时手机号、生日、姓名、证件号必须验证通过
                    && _isPasswordPass //密码必须符合格式：6位数字
                    && _isConfirmPasswordPass;//验证密码必须符号输入规则  
            }
            else
            {
                return _isNewCardInfoPass //必须存在卡信息
                   && (
                   !_isDepositCard ||
                   (_isPhonePass)
                   ) //储值卡时手机号必须验证通过
                   && _isPasswordPass //密码必须符合格式：6位数字
                   && _isConfirmPasswordPass;//验证密码必须符号输入规则
            }
        }
        /// <summary>
        /// Recomputes the four member flags from current values, for use after IsDepositCard,
        /// CanModifyMemberInfo or backing fields change without a setter. It raises no
        /// IsConfirmEnabled notification itself.
        /// </summary>
        protected void ValidateMenberInfo()
        {
            _isPhonePass = ValidatePhone();
            _isBirthDatePass = ValidateBirthDate();
            _isNamePass = ValidateName();
            _isIDNoPass = ValidateIDNo();
        }
    }
}
