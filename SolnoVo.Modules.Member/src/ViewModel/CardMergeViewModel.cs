/*
 * Merges one member card into another. The source card comes in as Card, the target is read with
 * ReadNewCardCommand, and each card needs its own password. Confirm builds a transfer order
 * carrying both card numbers, a token per card and each card's balance as cached when it was read.
 * The order is submitted under a new out id with no payment ways. On a non-null result, the target
 * card's display fields are copied into the result before the merge success screen opens.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Pay;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Member.ViewModel
{
    /// <summary>
    /// 合卡:把原卡并入新卡,两张卡都凭密码
    /// </summary>
    public class CardMergeViewModel : CardOperationViewModel
    {
        private CardInfoModel _newCard;
        private string _newPassword;
        private string _remark;

        /// <summary>
        /// hasPayment false leaves Payment null; nothing in this class reads it.
        /// </summary>
        public CardMergeViewModel(CardInfoModel card) : base(card, false, false)
        {
        }

        public CardInfoModel NewCard
        {
            get { return _newCard; }
            set
            {
                if (Set(() => NewCard, ref _newCard, value))
                {
                    // The target card and its password both feed the confirm check, so each change
                    // re-raises IsConfirmEnabled.
                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }

        public string NewPassword
        {
            get { return _newPassword; }
            set
            {
                if (Set(() => NewPassword, ref _newPassword, value))
                {
                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }

        public string Remark
        {
            get { return _remark; }
            set { Set(() => Remark, ref _remark, value); }
        }

        /// <summary>
        /// A read that returns null clears NewCard, which fails the confirm check again.
        /// </summary>
        public ICommand ReadNewCardCommand { get { return new RelayCommand(() => NewCard = Container.GetExportedValue<IMemberModule>().GetCardInfo(true)); } }

        protected override bool CheckCanPay()
        {
            // Reading the same card as both source and target fails this check, because the card
            // numbers must differ.
            return Card != null && _newCard != null && Card.CardNo != _newCard.CardNo
                && HasPassword && !string.IsNullOrWhiteSpace(_newPassword);
        }

        protected override void Confirm()
        {
            var oldCard = Card;
            var newCard = _newCard;
            var oldPassword = Password;
            var newPassword = _newPassword;
            this.RunBusy(() =>
            {
                var outId = CardOrderPayment.NewOutId();
                // Balances come from the card models as they were read; they are not fetched again
                // before submitting.
                var order = new TransferCardOrderModel
                {
                    OutOrderId = outId,
                    OldCardNo = oldCard.CardNo,
                    OldCardToken = GetToken(oldCard.CardNo, oldPassword),
                    OldCardAmount = oldCard.Balance,
                    NewCardNo = newCard.CardNo,
                    NewCardToken = GetToken(newCard.CardNo, newPassword),
                    NewCardAmount = newCard.Balance,
                    Remark = _remark
                };
                var result = _dataService.SubmitTransferCardOrder(outId, order, new List<PaymentWayModel>());
                // A null result ends the flow with nothing shown.
                if (result == null) return;
                // The success screen describes the merged card, so its display fields come from
                // the target card captured before submitting.
                result.CardTypeName = newCard.CardTypeName;
                result.CardPolicy = newCard.CardPolicy;
                result.Name = newCard.Name;
                result.Mobile = newCard.Mobile;
                result.MemberPoints = newCard.MemberPoints;
                result.ExpireDate = newCard.ExpireDate;
                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                    Container.GetExportedValue<IMemberModule>().GoCardMergeSucessView(result)));
            });
        }
    }
}
