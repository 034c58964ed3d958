/*
 * Refunds and closes a card. The constructor pre-fills the balance and card fee to refund, and
 * editing either one re-raises RefundAmount and IsConfirmEnabled. Confirm builds the order on the
 * calling thread. RunBusy then gets a token from the card number and password, calls RefundCard,
 * and closes with Result true.
 */
using SolnoVo.Contract.Models.Member;

namespace SolnoVo.Modules.Member.ViewModel
{
    /// <summary>
    /// 退卡:退卡内余额和卡费,扣销户费,凭卡密码退款
    /// </summary>
    public class RefundCardViewModel : CardOperationViewModel
    {
        private decimal _refundCardAmount;
        private decimal _refundCostAmount;
        private string _reason;

        public RefundCardViewModel(CardInfoModel card) : base(card, true, true)
        {
            // By default the whole balance and the whole card fee are refunded; the cashier can
            // lower either one.
            RefundCardAmount = card.Balance;
            RefundCostAmount = card.CardCost;
        }

        public decimal RefundCardAmount
        {
            get { return _refundCardAmount; }
            set
            {
                if (Set(() => RefundCardAmount, ref _refundCardAmount, value))
                {
                    RaisePropertyChanged(() => RefundAmount);
                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }

        public decimal RefundCostAmount
        {
            get { return _refundCostAmount; }
            set
            {
                if (Set(() => RefundCostAmount, ref _refundCostAmount, value))
                {
                    RaisePropertyChanged(() => RefundAmount);
                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }

        public decimal DestroyFee { get { return Card.DestroyFee; } }

        /// <summary>
        /// 实退:余额 + 卡费 - 销户费
        /// </summary>
        public decimal RefundAmount
        {
            // With balance 80, card fee 20 and destroy fee 5, the refund is 95. If the fee is
            // larger than the other two together, the value is negative and CheckCanPay blocks
            // confirm.
            get { return _refundCardAmount + _refundCostAmount - DestroyFee; }
        }

        public string Reason
        {
            get { return _reason; }
            set { Set(() => Reason, ref _reason, value); }
        }

        public bool Result { get; private set; }

        protected override bool CheckCanPay()
        {
            // A zero refund is allowed because the test is >= 0, but a payment way must still be
            // selected.
            return Card != null && HasPassword && RefundAmount >= 0 && Payment.SelectedPaymentWay != null;
        }

        protected override void Confirm()
        {
            // Card and password are captured before the background task, so edits made while it
            // runs don't reach the submitted order.
            var card = Card;
            var password = Password;
            var order = new RefundCardOrderModel
            {
                CardNo = card.CardNo,
                RefundCardAmount = _refundCardAmount,
                RefundCostAmount = _refundCostAmount,
                RefundAmount = RefundAmount,
                DestroyFee = DestroyFee,
                Reason = _reason
            };
            var paymentWays = Payment.CreatePaymentWays(order.RefundAmount);
            this.RunBusy(() =>
            {
                // The token is fetched inside the background task because it is a service call.
                // Like RefundCard, any exception it throws is caught by RunBusy.
                order.Token = GetToken(card.CardNo, password);
                _dataService.RefundCard(order, paymentWays);
                // This is reached only when RefundCard returns without throwing. An exception
                // leaves Result false and the window open.
                Result = true;
                CloseWindow();
            });
        }
    }
}
