/*
 * Runs a card top-up. Setting Card resets the amount to the card's minimum and clears the chosen
 * promotion. Every input change, including any change on Payment, re-raises IsConfirmEnabled,
 * which ConfirmCommand is gated on. Confirm copies the inputs on the calling thread and hands the
 * rest to RunBusy on a background task. That task submits the recharge order, waits on Payment for
 * the money to settle, copies the settled balance, tickets and expiry into the result, and prints
 * a slip from freshly read card data. It then either closes the window in quick mode or opens the
 * success view through the UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.LantatoViewModel;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Member.ViewModel
{
    /// <summary>
    /// 充值:读卡,输入金额、选充值活动和支付方式,下单并付款;快速充值(支付界面)在窗体中完成后返回结果
    /// </summary>
    public class RechargeViewModel : PayableViewModel
    {
        /// <summary>
        /// Fixed at construction. It decides, in both Back and the end of Confirm, whether to close
        /// this window or stay in the main view.
        /// </summary>
        private readonly bool _isQuick;
        private CardInfoModel _card;
        private decimal _rechargeAmount;
        private PromoInfoModel _selectedPromo;
        private string _remark;

        public RechargeViewModel(CardInfoModel card, bool isQuick)
        {
            _isQuick = isQuick;
            Payment = new CardOrderPayment();
            // CheckCanPay needs a selected payment way, so any change on Payment can flip whether
            // confirm is allowed; each one re-raises IsConfirmEnabled.
            Payment.PropertyChanged += (sender, e) => RaisePropertyChanged(() => IsConfirmEnabled);
            // Assigned through the property rather than the field, so the setter's defaults for
            // amount, promotion and Promos run for the initial card too.
            Card = card;
        }

        public CardOrderPayment Payment { get; private set; }

        public CardInfoModel Card
        {
            get { return _card; }
            set
            {
                if (Set(() => Card, ref _card, value))
                {
                    // A new card starts at its minimum top-up: MinRecharge 100 puts 100 in the
                    // amount, and no card gives 0, which CheckCanPay rejects. The promotion is
                    // cleared because it came from the previous card's PromoInfos.
                    RechargeAmount = value == null ? 0 : value.MinRecharge;
                    SelectedPromo = null;
                    RaisePropertyChanged(() => Promos);
                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }

        /// <summary>
        /// 卡可参加的充值活动
        /// </summary>
        public List<PromoInfoModel> Promos
        {
            // Read straight from the card, so the Card setter has to raise Promos itself when the
            // card is replaced.
            get { return _card == null ? null : _card.PromoInfos; }
        }

        public PromoInfoModel SelectedPromo
        {
            get { return _selectedPromo; }
            set { Set(() => SelectedPromo, ref _selectedPromo, value); }
        }

        public decimal RechargeAmount
        {
            get { return _rechargeAmount; }
            set
            {
                if (Set(() => RechargeAmount, ref _rechargeAmount, value))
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
        /// 快速充值的结果,取消时为null
        /// </summary>
        public CardRechargeResultModel Result { get; private set; }

        /// <summary>
        /// Each read of the property builds a new command. Reading a card replaces Card, so the
        /// amount and promotion reset through the setter.
        /// </summary>
        public ICommand ReadCardCommand { get { return new RelayCommand(() => Card = Container.GetExportedValue<IMemberModule>().GetCardInfo(true)); } }
        public ICommand ConfirmCommand { get { return new RelayCommand(Confirm, () => IsConfirmEnabled); } }
        public ICommand BackCommand { get { return new RelayCommand(Back); } }

        /// <summary>
        /// Confirm needs a rechargeable card, a positive amount of at least the card's minimum, and
        /// a payment way. With MinRecharge 50, 30 is rejected and 50 is accepted.
        /// </summary>
        protected override bool CheckCanPay()
        {
            return _card != null
                && _card.CanRecharege
                && _rechargeAmount > 0
                && _rechargeAmount >= _card.MinRecharge
                && Payment.SelectedPaymentWay != null;
        }

        private void Back()
        {
            if (_isQuick)
                CloseWindow();
            else
                Container.GetExportedValue<IMainModule>().GoBackView();
        }

        private void Confirm()
        {
            // The inputs are copied to locals before RunBusy, so the background work uses the
            // values seen at click time even if the bindings change while it runs.
            var card = _card;
            var amount = _rechargeAmount;
            var promo = _selectedPromo;
            // Order, pay and card amounts are all the typed amount. A selected promotion goes as a
            // one-item ActivityCodes list; with none selected the list is null.
            var order = new CardRechargeOrderModel
            {
                CardNo = card.CardNo,
                OrderAmount = amount,
                PayAmount = amount,
                CardAmount = amount,
                Remark = _remark,
                ActivityCodes = promo == null ? null : new List<string> { promo.ActivityCode }
            };
            // Payment ways are built from the current Payment selections on the calling thread,
            // before the background task starts.
            var paymentWays = Payment.CreatePaymentWays(amount);
            this.RunBusy(() =>
            {
                var outId = CardOrderPayment.NewOutId();
                var result = Container.GetExportedValue<IDataService>().SubmitCardRechargeOrder(outId, order, paymentWays);
                CardOrderResultModel cardOrderResult;
                // A null submit response or an unsettled payment ends the task quietly, without
                // setting Result, printing or navigating.
                if (result == null || !Payment.WaitForPayment(result.OrderStatus, result.OrderId, outId, result.PayCode, amount, 2, out cardOrderResult))
                {
                    return;
                }
                // When the wait hands back a card-order result, its balance and ticket count
                // replace those from the submit response. Its expiry also replaces EffctiveDate,
                // but a blank expiry keeps the submitted value.
                if (cardOrderResult != null)
                {
                    result.CardAmount = cardOrderResult.CardAmount;
                    if (!string.IsNullOrWhiteSpace(cardOrderResult.ExpireDate)) result.EffctiveDate = cardOrderResult.ExpireDate;
                    result.UsefulBenTickets = cardOrderResult.UsefulBenTickets;
                }
                // Result is set before printing and closing, so a quick-recharge caller that reads
                // it after the window closes sees the settled order.
                Result = result;
                // PrintSlip receives a factory for the slip model and a print action. The factory
                // takes the first card returned for the number, so the slip shows values after the
                // recharge.
                MemberModule.PrintSlip(PrintBillType.ChargeCard, "打印充值凭证失败", () =>
                {
                    // 重新取卡,凭证印充值后的余额、次数、积分和有效期
                    var dataService = Container.GetExportedValue<IDataService>();
                    var recharged = dataService.GetCards(card.CardNo).FirstOrDefault();
                    return new MemberPrintModel
                    {
                        OrderId = result.OrderId,
                        CardNo = recharged.CardNo,
                        // 充值凭证按卡类型名称判断计次卡
                        CardType = recharged.CardType.ToString(),
                        RechargeMoney = amount,
                        Balance = recharged.Balance,
                        UsefulBenTickets = recharged.UsefulBenTickets,
                        MemberPoints = recharged.MemberPoints,
                        RechargeDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm"),
                        ExpireDate = recharged.ExpireDate,
                        Account = dataService.GetUserModel().Account,
                        WorkstationName = dataService.GetCurrentWorkstationModel().WorkstationName
                    };
                }, slip => Container.GetExportedValue<IPrinterService>().CreateMemberPrinter().PrintRechargeInfo(slip));
                // In quick mode the caller gets the outcome from Result. Only the full-page flow
                // goes on to the success view.
                if (_isQuick)
                {
                    CloseWindow();
                    return;
                }
                // The success view combines the card's type from before the top-up with the
                // settled balance, tickets and expiry taken from result.
                var success = new RechargeResultModel
                {
                    CardNo = card.CardNo,
                    CardType = card.CardType,
                    CardTypeName = card.CardTypeName,
                    RechargeAmount = amount,
                    Balance = result.CardAmount,
                    UsefulBenTickets = result.UsefulBenTickets,
                    ExpireDate = result.EffctiveDate,
                    ActivityName = promo == null ? null : promo.ActivityName
                };
                // Navigation creates views, so it is marshalled from the background task onto the
                // UI thread.
                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                    Container.GetExportedValue<IMemberModule>().GoRechargeSuccessView(success)));
            });
        }
    }
}
