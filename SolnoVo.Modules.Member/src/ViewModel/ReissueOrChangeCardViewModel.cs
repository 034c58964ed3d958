/*
 * Replaces a member's card with a new one, as a reissue or a change depending on ChangeType. The
 * new card is found by a typed number or by the chip in the reader; both paths go through
 * LoadNewCard, whose result enables confirm. Confirm submits a change order with the new card's
 * policy and cost, the old card number and a token from the old card's password, plus the holder
 * details copied from the old card. It waits for any change fee to be paid, prints a slip and
 * closes.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Pay;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Member.ViewModel
{
    /// <summary>
    /// 补卡/换卡:原卡密码校验,读新卡,收换卡费后提交换卡订单
    /// </summary>
    public class ReissueOrChangeCardViewModel : CardOperationViewModel
    {
        private string _newCardNo;
        private OpenCardInfoModel _newCardInfo;

        public ReissueOrChangeCardViewModel(CardInfoModel card, string changeType) : base(card, true, true)
        {
            ChangeType = changeType;
        }

        public string ChangeType { get; private set; }

        /// <summary>
        /// Only an exact match with REISSUE_CARD counts as a reissue; any other ChangeType value
        /// counts as a change.
        /// </summary>
        public bool IsReissue { get { return ChangeType == CardChangeOrderModel.REISSUE_CARD; } }

        /// <summary>
        /// 换卡费
        /// </summary>
        public decimal ChangeCost { get { return Card == null ? 0 : Card.ChangeCost; } }

        public string NewCardNo
        {
            get { return _newCardNo; }
            set { Set(() => NewCardNo, ref _newCardNo, value); }
        }

        public OpenCardInfoModel NewCardInfo
        {
            get { return _newCardInfo; }
            private set
            {
                if (Set(() => NewCardInfo, ref _newCardInfo, value))
                {
                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }

        public CardChangeResultModel Result { get; private set; }

        /// <summary>
        /// Looks up by card number only. LoadNewCard returns without a lookup when the typed number
        /// is blank.
        /// </summary>
        public ICommand QueryNewCardCommand { get { return new RelayCommand(() => LoadNewCard(null, null, _newCardNo)); } }

        public ICommand ReadNewCardCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // A lookup needs both a chip number and a reader. The reader's type is sent as
                    // the media type together with the chip number.
                    var chipNo = Container.GetExportedValue<IMemberModule>().GetCardChip();
                    var reader = Container.GetExportedValue<ICardReaderService>().GetCardReader();
                    if (!string.IsNullOrWhiteSpace(chipNo) && reader != null)
                    {
                        LoadNewCard(reader.ReaderType.ToString(), chipNo, null);
                    }
                });
            }
        }

        private void LoadNewCard(string mediaType, string chipNo, string cardNo)
        {
            // At least one of chip number and card number must be non-blank.
            if (string.IsNullOrWhiteSpace(chipNo) && string.IsNullOrWhiteSpace(cardNo)) return;
            this.RunBusy(() =>
            {
                // Runs in the background. A null result clears NewCardInfo and so disables
                // confirm; a hit replaces the typed number with the card's own number.
                NewCardInfo = _dataService.GetOpenCardInfo(mediaType, chipNo, cardNo);
                if (NewCardInfo != null) NewCardNo = NewCardInfo.CardNo;
            });
        }

        protected override bool CheckCanPay()
        {
            // A free change, with ChangeCost 0 or less, needs no payment way; any fee needs one.
            return Card != null && _newCardInfo != null && HasPassword
                && (ChangeCost <= 0 || Payment.SelectedPaymentWay != null);
        }

        protected override void Confirm()
        {
            var card = Card;
            var newCard = _newCardInfo;
            var password = Password;
            var cost = ChangeCost;
            // Payment ways for the fee are built on the calling thread, even when the fee is 0.
            var paymentWays = Payment.CreatePaymentWays(cost);
            this.RunBusy(() =>
            {
                // CardNo is the new card. The old card is named by OldCardNo and authorised by a
                // token made from its number and password. The fee is both the order amount and
                // the pay amount.
                var order = new CardChangeOrderModel
                {
                    CardNo = newCard.CardNo,
                    PolicyCode = newCard.PolicyCode,
                    CardCost = newCard.CardCost,
                    ChangeCost = cost,
                    OrderAmount = cost,
                    PayAmount = cost,
                    Password = password,
                    Token = GetToken(card.CardNo, password),
                    OldCardNo = card.CardNo,
                    ChangeType = ChangeType
                };
                // The holder's name, mobile, ID number and birthday move from the old card to the
                // new one.
                var member = new MemberInfoModel { Name = card.Name, Mobile = card.Mobile, IdCardNo = card.IDNo, Birthday = card.Birthday };
                var outId = CardOrderPayment.NewOutId();
                var result = _dataService.SubmitCardChangeOrder(outId, order, member, paymentWays);
                CardOrderResultModel cardOrderResult;
                // If the submit fails or the payment doesn't settle, nothing is set and the window
                // stays open.
                if (result != null && Payment.WaitForPayment(result.OrderStatus, result.OrderId, outId, result.PayCode, cost, 1, out cardOrderResult))
                {
                    Result = result;
                    // 设置里没有换卡凭证,换卡、补卡发出新卡,按开卡凭证的设置打印;换卡凭证只在卖品打印机上
                    MemberModule.PrintSlip(PrintBillType.OpenCard, "打印换卡凭证失败", () => Container.GetExportedValue<IPrinterService>().CreateGoodPrinter(),
                        printer => printer.PrintChangeCard(card, newCard, result.OrderId, cost));
                    CloseWindow();
                }
            });
        }
    }
}
