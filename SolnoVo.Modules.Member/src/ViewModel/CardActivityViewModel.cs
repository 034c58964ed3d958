/*
 * Takes a member card and its password, charges the card's membership fee through the chosen
 * payment way, and on success opens the activation result screen. Confirm snapshots the input,
 * submits a membership-fee order under a new out id, then hands the returned status to
 * CardOrderPayment.WaitForPayment. The card is re-read only after payment completes, so the result
 * shows its post-activation state. A null submit result or an unfinished payment ends the flow
 * with no navigation.
 */
using System;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Pay;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Member.ViewModel
{
    /// <summary>
    /// 会员卡激活:凭卡密码交会员费
    /// </summary>
    public class CardActivityViewModel : CardOperationViewModel
    {
        private string _remark;

        /// <summary>
        /// Passing hasPayment true makes the base create Payment, which CheckCanPay and Confirm use
        /// without a null check. Passing isWindow false makes Back go to the previous page.
        /// </summary>
        public CardActivityViewModel(CardInfoModel card) : base(card, false, true)
        {
        }

        public decimal MembershipFee { get { return Card == null ? 0 : Card.MembershipFee; } }

        public string Remark
        {
            get { return _remark; }
            set { Set(() => Remark, ref _remark, value); }
        }

        protected override void OnCardChanged()
        {
            RaisePropertyChanged(() => MembershipFee);
        }

        protected override bool CheckCanPay()
        {
            // A fee of zero or less needs no payment way, so a free activation can be confirmed
            // even with an empty payment list.
            return Card != null && HasPassword && (MembershipFee <= 0 || Payment.SelectedPaymentWay != null);
        }

        protected override void Confirm()
        {
            var card = Card;
            var password = Password;
            var fee = MembershipFee;
            var paymentWays = Payment.CreatePaymentWays(fee);
            this.RunBusy(() =>
            {
                var workstation = _dataService.GetCurrentWorkstationModel();
                var order = new MembershipFeeOrderModel
                {
                    CardNo = card.CardNo,
                    Password = password,
                    MemebershipFee = fee,
                    OrderAmount = fee,
                    PayAmount = fee,
                    Remark = _remark,
                    Token = GetToken(card.CardNo, password),
                    WorkstationId = workstation == null ? null : workstation.Id
                };
                var outId = CardOrderPayment.NewOutId();
                var result = _dataService.SubmitMembershipFeeOrder(outId, order, paymentWays);
                CardOrderResultModel cardOrderResult;
                // WaitForPayment returns true at once when the order already succeeded. Returning
                // here skips the success screen entirely.
                if (result == null || !Payment.WaitForPayment(result.OrderStatus, result.OrderId, outId, result.PayCode, fee, 1, out cardOrderResult))
                {
                    return;
                }
                // The card is re-read so that balance and expiry reflect the activation; if the
                // lookup returns null, the card as entered is used instead.
                var activated = _dataService.GetCard(card.CardNo) ?? card;
                var model = new MemberActivationResultModel
                {
                    CardNo = activated.CardNo,
                    CardType = activated.CardType,
                    CardTypeName = activated.CardTypeName,
                    CardPolicy = activated.CardPolicy,
                    Balance = activated.Balance,
                    UsefulBenTickets = activated.UsefulBenTickets,
                    MembershipFee = fee,
                    PayAmount = fee,
                    ExpireDate = string.IsNullOrWhiteSpace(result.EffectiveDate) ? activated.ExpireDate : result.EffectiveDate
                };
                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                    Container.GetExportedValue<IMemberModule>().GoMemberActivationSuccessSuccessView(model)));
            });
        }
    }
}
