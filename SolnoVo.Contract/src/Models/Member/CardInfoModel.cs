/*
 * Holds a member card's account data as a bindable view model: expiry date, balance and status
 * name go through the MvvmLight Set helper, while the rest are plain properties. Permissions come
 * from CanOperTypeList, a list of operation codes, and each Can property checks whether its code
 * is in that list. GetCantConsumeMessage combines that list with the per-operation entries in
 * OptTypeList to give the text shown when consumption is blocked, or an empty string when it is
 * allowed.
 */
using SolnoVo.Contract.Models.Good;
using GalaSoft.MvvmLight;
using SolnoVo.Infrastructure.Helper;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel.Composition;


namespace SolnoVo.Contract.Models.Member
{
    public class CardInfoModel : ViewModelBase
    {
        public CardInfoModel()
        {
            // Starting with an empty list lets the Can properties return false rather than throw
            // before any codes are loaded.
            CanOperTypeList = new List<string>();
        }

        public bool Validated { get; set; }
        public string Password { get; set; }

        #region 卡基本信息
        public string Token { get; set; }
        public string AccountId { get; set; }

        public string CardNo { get; set; }
        public CardTypeEnum CardType { get; set; }
        public string CardTypeName { get; set; }

        private string _expireDate;
        public string ExpireDate
        {
            get { return _expireDate; }
            // Set assigns the field and raises PropertyChanged only when the value differs, so
            // rebinding the same expiry date triggers no update; Balance and CardStatusName work
            // the same way.
            set { Set(() => ExpireDate, ref _expireDate, value); }
        }

        public string Mobile { get; set; }
        public string CardPolicyID { get; set; }
        public string CardPolicy { get; set; }
        private decimal _balance;

        public decimal Balance
        {
            get { return _balance; }
            set { Set(() => Balance, ref _balance, value); }
        }

        public string Name { get; set; }
        public string IDNo { get; set; }

        public decimal MinRecharge { get; set; }
        public decimal CardCost { get; set; }


        public long MemberPoints { get; set; }

        public string Birthday { get; set; }

        public CardStatusEnum CardStatus { get; set; }
        private string _cardStatusName;
        public string CardStatusName
        {
            get { return _cardStatusName; }
            set { Set(() => CardStatusName, ref _cardStatusName, value); }
        }
        public string Reason { get; set; }
        public bool MobileVerified { get; set; }
        public string CinemaLinkId { get; set; }
        public string CinemaName { get; set; }
        public int RechargeExpireMonth { get; set; }
        public string PhotoLink { get; set; }
        public string Photo { get; set; }
        public string FreezeReason { get; set; }

        public decimal ChangeCost { get; set; }
        public decimal MembershipFee { get; set; }
        public decimal DestroyFee { get; set; }
        public int UsefulBenTickets { get; set; }
        public bool CashReplenish { get; set; }
        #endregion

        /// <summary>
        /// Must stay non-null, because every Can property calls Contains on it; codes match the
        /// constants below exactly, including case.
        /// </summary>
        public List<string> CanOperTypeList { get; set; }

        public List<OptTypesModel> OptTypeList { get; set; }
        /// <summary>
        /// Per-operation entry with an enabled flag and a message; in this class only
        /// GetCantConsumeMessage reads it, looking for the CONSUME entry.
        /// </summary>
        public class OptTypesModel
        {
            public string OptType { get; set; }
            public bool Enable { get; set; }
            public string Message { get; set; }
        }

        public List<PromoInfoModel> PromoInfos { get; set; }

        #region 权限

        /// <summary>
        /// Each constant is an operation code paired with a Can property that tests CanOperTypeList
        /// for it; for example a list holding REFUND_CARD and FREEZE makes CanRefundCard and
        /// CanFreezeCard true and every other Can property false.
        /// </summary>
        public const string REFUND_CARD = "REFUND_CARD";
        public bool CanRefundCard { get { return CanOperTypeList.Contains(REFUND_CARD); } }

        public const string REISSUE_CARD = "REISSUE_CARD";
        public bool CanReissueCard { get { return CanOperTypeList.Contains(REISSUE_CARD); } }

        public const string CHANGE_CARD = "CHANGE_CARD";
        public bool CanChangeCard { get { return CanOperTypeList.Contains(CHANGE_CARD); } }

        public const string FREEZE = "FREEZE";
        public bool CanFreezeCard { get { return CanOperTypeList.Contains(FREEZE); } }

        public const string UNFREEZE = "UNFREEZE";
        public bool CanUnfreezeCard { get { return CanOperTypeList.Contains(UNFREEZE); } }

        public const string REPORT_LOSS = "REPORT_LOSS";
        public bool CanLossCard { get { return CanOperTypeList.Contains(REPORT_LOSS); } }

        /// <summary>
        /// The code text is CANCEL_REPORT_LOSS, not the constant's name, so the list must hold that
        /// full text for CanCancelLoss to be true.
        /// </summary>
        public const string CANCEL_LOSS = "CANCEL_REPORT_LOSS";
        public bool CanCancelLoss { get { return CanOperTypeList.Contains(CANCEL_LOSS); } }

        public const string MODIFY_PASSWORD = "MODIFY_PASSWORD";
        public bool CanModifyPassword { get { return CanOperTypeList.Contains(MODIFY_PASSWORD); } }

        public const string RESET_PASSWORD = "RESET_PASSWORD";
        public bool CanResetPassword { get { return CanOperTypeList.Contains(RESET_PASSWORD); } }

        public const string RECHARGE = "RECHARGE";
        public bool CanRecharege { get { return CanOperTypeList.Contains(RECHARGE); } }

        public const string CONSUME = "CONSUME";
        public bool CanConsume { get { return CanOperTypeList.Contains(CONSUME); } }

        public const string VALIDATE_MOBILE = "VALIDATE_MOBILE";
        public bool CanVerifyMobile { get { return CanOperTypeList.Contains(VALIDATE_MOBILE); } }

        public const string REFUND_CHARGE = "REFUND_CHARGE";
        public bool CanRefundCharge { get { return CanOperTypeList.Contains(REFUND_CHARGE); } }

        public const string MOBILE_PASSWORD = "MOBILE_PASSWORD";
        public bool CanSmsModifyPassword { get { return CanOperTypeList.Contains(MOBILE_PASSWORD); } }

        public const string MEMBERSHIP_FEE = "MEMBERSHIP_FEE";
        /// <summary>
        /// True when PhotoLink has any non-whitespace text; Photo is not looked at.
        /// </summary>
        public bool HasPhoto { get { return !string.IsNullOrWhiteSpace(PhotoLink); } }

        /// <summary>
        /// Returns empty text when consumption is allowed, either through CONSUME in
        /// CanOperTypeList or through an enabled CONSUME entry in OptTypeList. Otherwise it returns
        /// that entry's message, or a default text when there is none; e.g. an entry with Enable
        /// false and Message set yields that message.
        /// </summary>
        public string GetCantConsumeMessage
        {
            get
            {
                if (CanConsume) { return ""; }

                // OptTypeList is not created in the constructor, so it may be null here.
                var consumeOptType = OptTypeList == null ? null : OptTypeList.FirstOrDefault(o => o.OptType == CONSUME);
                if (consumeOptType != null && consumeOptType.Enable) { return ""; }
                // A disabled entry with a blank message falls through to the default text.
                if (consumeOptType != null && !string.IsNullOrWhiteSpace(consumeOptType.Message)) { return consumeOptType.Message; }
                return ResourceHelper.ToResourceString("此会员卡当前不能用于消费");
            }
        }
        #endregion
    }
}
