/*
 * Opens a new member card. The card's opening information comes from reading a chip or typing a
 * card number. For opening without a physical card, it comes from choosing a card type and then a
 * card policy. SetOpenCardInfo resets the form from that information, sets the deposit flag,
 * required fields and default amount, and recalculates PayAmount and IsConfirmEnabled. Member
 * details come from the inherited input fields; a mobile number that already belongs to a member
 * fills them and locks them. Confirm builds the order and member records and submits them through
 * one of two service calls, chosen by the physical-card flag. It then waits for payment, prints
 * the opening slip and shows the success view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.Extensions;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Member.ViewModel
{
    /// <summary>
    /// 开卡:刷卡或输入卡号取开卡信息(无实体卡时按卡政策),录入会员资料和密码,下单并付款
    /// </summary>
    public class OpenCardViewModel : MemberInfoInputViewModel
    {
        /// <summary>
        /// 证件类型:身份证
        /// </summary>
        private const int ID_CARD_TYPE = 1;

        private readonly IDataService _dataService = Container.GetExportedValue<IDataService>();
        /// <summary>
        /// Fixed at construction; it selects the order-submission call in Confirm and backs
        /// IsRealCard and IsNoRealCard.
        /// </summary>
        private readonly bool _isNoRealCard;
        private string _cardNo;
        private decimal _rechargeAmount;
        private string _remark;
        private string _cardType;
        private CardPolicyModel _cardPolicy;

        public OpenCardViewModel(bool isNoRealCard)
        {
            _isNoRealCard = isNoRealCard;
            Payment = new CardOrderPayment();
            // Payment changes, such as picking a payment way, take part in CheckCanPay, so they
            // refresh IsConfirmEnabled.
            Payment.PropertyChanged += (sender, e) => RaisePropertyChanged(() => IsConfirmEnabled);
            CardPolicySource = new ObservableCollection<CardPolicyModel>();
        }

        public CardOrderPayment Payment { get; private set; }

        /// <summary>
        /// 无实体卡开卡
        /// </summary>
        public bool IsNoRealCard { get { return _isNoRealCard; } }

        public bool IsRealCard { get { return !_isNoRealCard; } }

        public List<KeyValueModel> CardTypeSource { get { return Model.CardType.CardTypeSource; } }

        public ObservableCollection<CardPolicyModel> CardPolicySource { get; private set; }

        /// <summary>
        /// 无实体卡开卡的卡类型,选择后取卡政策
        /// </summary>
        public string CardType
        {
            get { return _cardType; }
            set
            {
                // Selecting a non-empty type loads its policies; clearing the type leaves the
                // previous policy list in place.
                if (Set(() => CardType, ref _cardType, value) && !string.IsNullOrWhiteSpace(value))
                {
                    this.RunBusy(() =>
                    {
                        var policies = _dataService.GetCardPolicyList(value);
                        DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                        {
                            // The bound collection is replaced on the UI dispatcher, not added to.
                            CardPolicySource.Clear();
                            CardPolicySource.AddRange(policies);
                        }));
                    });
                }
            }
        }

        /// <summary>
        /// 无实体卡开卡的卡政策,选择后取开卡信息
        /// </summary>
        public CardPolicyModel CardPolicy
        {
            get { return _cardPolicy; }
            set
            {
                // Setting null does nothing further; a new policy fetches opening info by its
                // policy code and refills the form.
                if (Set(() => CardPolicy, ref _cardPolicy, value) && value != null)
                {
                    this.RunBusy(() => SetOpenCardInfo(_dataService.GetOpenCardInfoByPolicyCode(value.PolicyCode)));
                }
            }
        }

        /// <summary>
        /// 输入的卡号
        /// </summary>
        public string CardNo
        {
            get { return _cardNo; }
            set { Set(() => CardNo, ref _cardNo, value); }
        }

        /// <summary>
        /// 卡内金额(储值卡为首充金额)
        /// </summary>
        public decimal RechargeAmount
        {
            get { return _rechargeAmount; }
            set
            {
                if (Set(() => RechargeAmount, ref _rechargeAmount, value))
                {
                    // PayAmount is derived from the recharge amount, and CheckCanPay checks it
                    // against MinRecharge.
                    RaisePropertyChanged(() => PayAmount);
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
        /// 应付:卡费 + 会员费 + 卡内金额
        /// </summary>
        public decimal PayAmount
        {
            get
            {
                // Example: card cost 10, membership fee 20 and recharge 100 give 130; with no card
                // info loaded it is 0 whatever the recharge.
                return NewCardInfo == null ? 0 : NewCardInfo.CardCost + NewCardInfo.MembershipFee + _rechargeAmount;
            }
        }

        public ICommand ReadCardCommand { get { return new RelayCommand(ReadCard); } }
        public ICommand QueryCardCommand { get { return new RelayCommand(QueryCard); } }
        public ICommand ConfirmCommand { get { return new RelayCommand(Confirm, () => IsConfirmEnabled); } }
        public ICommand BackCommand { get { return new RelayCommand(() => Container.GetExportedValue<IMainModule>().GoBackView()); } }

        private void ReadCard()
        {
            var chipNo = Container.GetExportedValue<IMemberModule>().GetCardChip();
            // Without a chip number nothing changes.
            if (string.IsNullOrWhiteSpace(chipNo))
            {
                return;
            }
            var reader = Container.GetExportedValue<Contract.Interface.CardReaderService.ICardReaderService>().GetCardReader();
            // The reader type name is sent as the media type; with no reader configured it is
            // null.
            var mediaType = reader == null ? null : reader.ReaderType.ToString();
            this.RunBusy(() =>
            {
                var info = _dataService.GetOpenCardInfo(mediaType, chipNo, null);
                SetOpenCardInfo(info);
            });
        }

        private void QueryCard()
        {
            if (string.IsNullOrWhiteSpace(_cardNo))
            {
                return;
            }
            var cardNo = _cardNo.Trim();
            this.RunBusy(() =>
            {
                // Looks up by card number only; media type and chip number are null.
                var info = _dataService.GetOpenCardInfo(null, null, cardNo);
                SetOpenCardInfo(info);
            });
        }

        private void SetOpenCardInfo(OpenCardInfoModel info)
        {
            DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
            {
                // The form is cleared before each result, so a null lookup leaves an empty form
                // rather than the previous card.
                ClearCardInfo();
                if (info == null)
                {
                    return;
                }
                // Deposit cards are held to the MinRecharge rule in CheckCanPay.
                IsDepositCard = info.CardType == CardTypeEnum.DEPOSIT;
                SetRequireField(info.CardRequire);
                // Member details become editable again until GetMobileUser finds an existing
                // member.
                CanModifyMemberInfo = true;
                NewCardInfo = info;
                CardNo = info.CardNo;
                // A positive face value wins; otherwise the minimum recharge is the default, e.g.
                // face value 0 and minimum 50 give 50.
                RechargeAmount = info.FaceValue > 0 ? info.FaceValue : info.MinRecharge;
                ValidateMenberInfo();
                RaisePropertyChanged(() => PayAmount);
                RaisePropertyChanged(() => IsConfirmEnabled);
            }));
        }

        /// <summary>
        /// 手机号已是会员时带出资料,不再修改
        /// </summary>
        protected override void GetMobileUser()
        {
            try
            {
                var user = _dataService.GetMobileUser(_phone);
                // A phone with no member, or a member without a mobile, leaves the fields
                // editable.
                if (user == null || string.IsNullOrWhiteSpace(user.Mobile))
                {
                    return;
                }
                Name = user.UserName;
                IDNo = user.CertificateNo;
                BirthDate = user.Birthday;
                // Details of an existing member are locked against editing.
                CanModifyMemberInfo = false;
                ValidateMenberInfo();
                RaisePropertyChanged(() => IsConfirmEnabled);
            }
            catch (Exception ex)
            {
                // Errors are shown rather than thrown, so entering the phone does not stop the
                // form.
                MemberModule.ShowException(ex);
            }
        }

        protected override bool CheckCanPay()
        {
            // The recharge may be 0 but not negative; deposit cards need at least MinRecharge; a
            // payment way is needed only when something is due, e.g. a free card with 0 recharge
            // needs none.
            return base.CheckCanPay()
                && _rechargeAmount >= 0
                && (!IsDepositCard || _rechargeAmount >= NewCardInfo.MinRecharge)
                && (PayAmount <= 0 || Payment.SelectedPaymentWay != null);
        }

        private void Confirm()
        {
            var info = NewCardInfo;
            // The amount is read once, so the order, payment ways, payment wait and success result
            // all use the same figure.
            var payAmount = PayAmount;
            // Order amount and pay amount are both the full PayAmount.
            var order = new CardSoldOrderModel
            {
                CardNo = info.CardNo,
                PolicyCode = info.PolicyCode,
                CardCost = info.CardCost,
                MembershipFee = info.MembershipFee,
                CardAmount = _rechargeAmount,
                OrderAmount = payAmount,
                PayAmount = payAmount,
                Password = _password,
                Remark = _remark,
                ActivityCode = info.Promo == null ? null : info.Promo.ActivityCode
            };
            // The certificate type is always the ID-card type; the birthday is sent as yyyy-MM-dd,
            // or null when not set.
            var member = new MemberInfoModel
            {
                Name = _name,
                Mobile = _phone,
                IdCardType = ID_CARD_TYPE,
                IdCardNo = _idNo,
                Birthday = _birthDate.HasValue ? _birthDate.Value.ToString("yyyy-MM-dd") : null
            };
            var paymentWays = Payment.CreatePaymentWays(payAmount);
            this.RunBusy(() =>
            {
                // A new external id for each submit, passed both to the order call and to
                // WaitForPayment to match the payment.
                var outId = CardOrderPayment.NewOutId();
                var result = _isNoRealCard
                    ? _dataService.SubmitCardOrder(outId, order, member, paymentWays)
                    : _dataService.SubmintCardSoldOrder(outId, order, member, paymentWays);
                CardOrderResultModel cardOrderResult;
                // A null result or an unfinished payment stops here, with no slip and no success
                // view.
                if (result == null || !Payment.WaitForPayment(result.OrderStatus, result.OrderId, outId, result.PayCode, payAmount, 1, out cardOrderResult))
                {
                    return;
                }
                // The order result's card number, expiry and card amount take precedence; the
                // opening info and entered recharge are fallbacks.
                var success = new OpenCardResultModel
                {
                    PayAmount = payAmount,
                    CardNo = cardOrderResult != null && !string.IsNullOrWhiteSpace(cardOrderResult.CardNo) ? cardOrderResult.CardNo : info.CardNo,
                    CardType = info.CardTypeName,
                    CardPolicy = info.CardPolicy,
                    ExpireDate = cardOrderResult != null && !string.IsNullOrWhiteSpace(cardOrderResult.ExpireDate) ? cardOrderResult.ExpireDate : info.ExpireDate,
                    Name = _name,
                    Phone = _phone,
                    IdNo = _idNo,
                    Balance = cardOrderResult != null ? cardOrderResult.CardAmount : _rechargeAmount
                };
                // The slip content is built inside the callback and printed through the member
                // printer; the given text is the failure message.
                MemberModule.PrintSlip(PrintBillType.OpenCard, "打印开卡凭证失败", () =>
                {
                    // 重新取卡,凭证印开卡后的余额、次数和有效期;无卡号(无实体卡)时按开卡结果打印
                    var opened = (string.IsNullOrWhiteSpace(success.CardNo) ? null : _dataService.GetCards(success.CardNo).FirstOrDefault())
                        ?? new CardInfoModel { CardNo = success.CardNo, CardType = info.CardType, CardTypeName = info.CardTypeName, CardPolicy = info.CardPolicy, Balance = success.Balance, ExpireDate = success.ExpireDate };
                    return new MemberPrintModel
                    {
                        OrderId = result.OrderId,
                        CardNo = opened.CardNo,
                        // 发卡凭证按卡类型的显示名判断计次卡、权益卡
                        CardType = CardTypeSource.Where(t => t.Key == opened.CardType.ToString()).Select(t => t.Value).FirstOrDefault(),
                        CardTypeName = opened.CardTypeName,
                        CardPolicy = opened.CardPolicy,
                        CardCost = info.CardCost,
                        MembershipFee = info.MembershipFee,
                        Balance = opened.Balance,
                        UsefulBenTickets = opened.UsefulBenTickets,
                        OpenCardDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm"),
                        ExpireDate = opened.ExpireDate,
                        Account = _dataService.GetUserModel().Account,
                        WorkstationName = _dataService.GetCurrentWorkstationModel().WorkstationName
                    };
                }, slip => Container.GetExportedValue<IPrinterService>().CreateMemberPrinter().PrintOpenCardInfo(slip));
                // The success view opens on the UI dispatcher after the slip has been attempted.
                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                    Container.GetExportedValue<IMemberModule>().GoOpenCardSuccessView(success, 0)));
            });
        }
    }
}
