/*
 * Holds the payment screen's state: ticket carts, goods, chosen payment rows, member data and the
 * promotion result. Setting PromoCalculateModel or SelectedMarketingPromotionInfo runs
 * ApplyPromotion. On the UI thread, that resets every seat price, applies one source of promotions
 * and rebuilds the displayed goods. It then calls CountAllMoney, which derives totals, discounts,
 * paid and remaining amounts. Adding or removing a payment row also recounts. PromoCalculate
 * builds submit models from the current cart and calls the data service; those models are also the
 * order data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using SolnoVo.Modules.Pay.Model;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// 支付VM:购物车数据、支付方式行、金额合计与营销计算
    /// </summary>
    public partial class PaymentViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Backing field for IsManualModify.
        /// </summary>
        private bool _isManualModify;

        #region 购物车数据

        /// <summary>
        /// Each cart's seats carry the SelectedTicketTypePriceModel that ApplyPromotion rewrites.
        /// </summary>
        public ObservableCollection<TicketShoppingCartModel> TicketShoppingCartModels
        {
            get { return _shoppingCartModels; }
            set { Set(() => TicketShoppingCartModels, ref _shoppingCartModels, value); }
        }

        /// <summary>
        /// 购物车中的卖品(未经营销计算)
        /// </summary>
        public ObservableCollection<GoodShoppingCartModel> GoodShoppingCartModelList
        {
            get { return _goodShoppingCartModelList; }
            set { Set(() => GoodShoppingCartModelList, ref _goodShoppingCartModelList, value); }
        }

        /// <summary>
        /// 界面展示和下单用的卖品(按营销计算结果拆分)
        /// </summary>
        public ObservableCollection<GoodShoppingCartModel> DisplayGoodShoppingCartModelList
        {
            // ApplyPromotion replaces this whole collection. CountAllMoney takes the payable goods
            // amount from it and the original amount from GoodShoppingCartModelList.
            get { return _displayGoodShoppingCartModelList; }
            set { Set(() => DisplayGoodShoppingCartModelList, ref _displayGoodShoppingCartModelList, value); }
        }

        /// <summary>
        /// Copied into OrderType of the goods submit model.
        /// </summary>
        public SaleGoodMode SaleGoodMode
        {
            get { return _saleGoodMode; }
            set { Set(() => SaleGoodMode, ref _saleGoodMode, value); }
        }

        /// <summary>
        /// 购物车中有手动改价的影票或卖品
        /// </summary>
        public bool IsManualModify
        {
            get { return _isManualModify; }
            set { Set(() => IsManualModify, ref _isManualModify, value); }
        }

        #endregion

        #region 支付方式

        public List<PaymentWayModel> PaymentWayModels
        {
            get { return _paymentWayModels; }
            set { Set(() => PaymentWayModels, ref _paymentWayModels, value); }
        }

        /// <summary>
        /// 已选择的支付方式行
        /// </summary>
        public ObservableCollection<PaymentWayObservableModel> PaymentWayObservableModels
        {
            // CountAllMoney sums these rows' Money into AlreadyPayMoney, so this must be non-null
            // whenever it runs.
            get { return _paymentWayObservableModels; }
            set { Set(() => PaymentWayObservableModels, ref _paymentWayObservableModels, value); }
        }

        public ObservableCollection<PromoCouponInfoObservableModel> PromoCouponInfoObservableModels
        {
            get { return _promoCouponInfoObservableModels; }
            set { Set(() => PromoCouponInfoObservableModels, ref _promoCouponInfoObservableModels, value); }
        }

        /// <summary>
        /// 上次下单时提交的支付方式,支付方式不变时重用OutId
        /// </summary>
        public List<PaymentWayModel> OldPaymentWayList { get; set; }

        /// <summary>
        /// 已删除的优惠券码,重新计算营销时不再使用
        /// </summary>
        public List<string> ExcludePromoCodeList { get; set; }

        /// <summary>
        /// 下单外部订单号
        /// </summary>
        public string OutId { get; set; }

        /// <summary>
        /// 正在组装的下单支付方式列表
        /// </summary>
        public List<PaymentWayModel> PaymentList { get; set; }

        public SubmitTicketsOrderModel SubmitTicketsOrderModel { get; set; }

        public SubmitGoodsOrderModel SubmitGoodsOrderModel { get; set; }

        /// <summary>
        /// 最近一次打印结果
        /// </summary>
        private bool printResult;

        #endregion

        #region 金额

        /// <summary>
        /// Sum of ticket TotalPrice and goods OriginalPrice × quantity, before any promotion.
        /// </summary>
        public decimal ToTalMoney
        {
            get { return _toTalMoney; }
            set { Set(() => ToTalMoney, ref _toTalMoney, value); }
        }

        public decimal AlreadyPayMoney
        {
            get { return _alreadyPayMoney; }
            set { Set(() => AlreadyPayMoney, ref _alreadyPayMoney, value); }
        }

        /// <summary>
        /// 待支付金额;会员卡余额提示随之更新
        /// </summary>
        public decimal StayPayMoney
        {
            get { return _stayPayMoney; }
            set
            {
                // With a card loaded, the balance text is rebuilt from the new amount. For a
                // balance of 50, an amount of 60 gives the top-up text, while 40 gives the
                // balance-pay text ending in 40.
                Set(() => StayPayMoney, ref _stayPayMoney, value);
                if (CardInfoModel != null)
                {
                    MemberBalancePayContent = CardInfoModel.Balance < value
                        ? ResourceHelper.ToResourceString("余额不足请充值")
                        : ResourceHelper.ToResourceString("余额支付") + " " + value;
                }
                // BeginInvoke queues command re-evaluation on the UI dispatcher, so the setter can
                // run from any thread.
                DispatcherHelper.UIDispatcher.BeginInvoke(new Action(CommandManager.InvalidateRequerySuggested));
            }
        }

        public decimal PromoMoney
        {
            get { return _promoMoney; }
            set { Set(() => PromoMoney, ref _promoMoney, value); }
        }

        public decimal PromoTicketMoney
        {
            get { return _promoTicketMoney; }
            set { Set(() => PromoTicketMoney, ref _promoTicketMoney, value); }
        }

        public decimal PromoGoodMoney
        {
            get { return _promoGoodMoney; }
            set { Set(() => PromoGoodMoney, ref _promoGoodMoney, value); }
        }

        public decimal ChangeMoney
        {
            get { return _changeMoney; }
            set { Set(() => ChangeMoney, ref _changeMoney, value); }
        }

        #endregion

        #region 会员

        public CardInfoModel CardInfoModel
        {
            get { return _cardInfoModel; }
            set
            {
                Set(() => CardInfoModel, ref _cardInfoModel, value);
                // Clearing the card only hides the balance; PayMode and the texts keep their last
                // values.
                IsShowMemberBalance = value != null;
                if (value != null)
                {
                    PayMode = 1;
                    MemberTimesTips = ResourceHelper.ToResourceString("可用积分") + ":" + value.MemberPoints;
                    // Self-assignment reruns the StayPayMoney setter, rebuilding the balance text
                    // against the new card's balance.
                    StayPayMoney = StayPayMoney;
                }
            }
        }

        public MemberAccountModel MemberAccountModel
        {
            get { return _memberAccountModel; }
            set
            {
                Set(() => MemberAccountModel, ref _memberAccountModel, value);
                // PayMode 3 applies only when no card is loaded, so a card that is already set
                // keeps PayMode 1.
                if (value != null && _cardInfoModel == null)
                {
                    PayMode = 3;
                }
            }
        }

        /// <summary>
        /// 会员卡账户Id(下单积分支付用)
        /// </summary>
        public string AccountId
        {
            // The card's account wins, then the member account; with neither, this is an empty
            // string.
            get
            {
                if (_cardInfoModel != null)
                {
                    return _cardInfoModel.AccountId;
                }
                return _memberAccountModel != null ? _memberAccountModel.AccountId : string.Empty;
            }
        }

        public string MemberCardNo
        {
            get { return _cardInfoModel != null ? _cardInfoModel.CardNo : string.Empty; }
        }

        public string Password
        {
            get { return _password; }
            set { Set(() => Password, ref _password, value); }
        }

        public string SmsCode
        {
            get { return _smsCode; }
            set { Set(() => SmsCode, ref _smsCode, value); }
        }

        /// <summary>
        /// 会员卡密码验证后的Token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// 支付方式--1:会员卡余额支付;2:已验证;3.短信验证码
        /// </summary>
        public int PayMode
        {
            get { return _payMode; }
            set { Set(() => PayMode, ref _payMode, value); }
        }

        public string MemberBalancePayContent
        {
            get { return _memberBalancePayContent; }
            set { Set(() => MemberBalancePayContent, ref _memberBalancePayContent, value); }
        }

        public bool IsShowMemberBalance
        {
            get { return _isShowMemberBalance; }
            set { Set(() => IsShowMemberBalance, ref _isShowMemberBalance, value); }
        }

        public string MemberTimesTips
        {
            get { return _memberTimesTips; }
            set { Set(() => MemberTimesTips, ref _memberTimesTips, value); }
        }

        public string InputMobilePhone
        {
            get { return _inputMobilePhone; }
            set { Set(() => InputMobilePhone, ref _inputMobilePhone, value); }
        }

        public bool ShowInputMobilePhone
        {
            get { return _showInputMobilePhone; }
            set { Set(() => ShowInputMobilePhone, ref _showInputMobilePhone, value); }
        }

        public CountDownTimerAction TimerAction
        {
            get { return _timerAction; }
            set { Set(() => TimerAction, ref _timerAction, value); }
        }

        public string SendCaptchaButtonText
        {
            get { return _sendCaptchaButtonText; }
            set { Set(() => SendCaptchaButtonText, ref _sendCaptchaButtonText, value); }
        }

        #endregion

        #region 营销

        /// <summary>
        /// 营销计算结果;设置后按结果改写购物车价格并重算金额
        /// </summary>
        public PromoCalculateModel PromoCalculateModel
        {
            get { return _promoCalculateModel; }
            set
            {
                // Even the same value is applied again, because ApplyPromotion reads both
                // promotion fields each time.
                _promoCalculateModel = value;
                RaisePropertyChanged(() => PromoCalculateModel);
                ApplyPromotion();
            }
        }

        /// <summary>
        /// 选择的营销方案;设置后按方案改写购物车价格并重算金额
        /// </summary>
        public PromoCalculateModel.PrevilegeInfo SelectedMarketingPromotionInfo
        {
            get { return _selectedMarketingPromotionInfo; }
            set
            {
                // Like PromoCalculateModel, every assignment reapplies prices from both fields.
                _selectedMarketingPromotionInfo = value;
                RaisePropertyChanged(() => SelectedMarketingPromotionInfo);
                ApplyPromotion();
            }
        }

        /// <summary>
        /// 按当前购物车、会员卡和券计算营销
        /// </summary>
        /// <param name="couponCodes">优惠券码和适用类型</param>
        /// <param name="cardInfoModel">会员卡,无卡为null</param>
        /// <param name="thirdCouponCodes">第三方券模板码和数量</param>
        /// <param name="reserved1">callers always pass null; the code shows no use for it</param>
        /// <param name="reserved2">callers always pass null; the code shows no use for it</param>
        public PromoCalculateModel PromoCalculate(List<KeyValueModel<string, int>> couponCodes, CardInfoModel cardInfoModel,
            List<KeyValueModel<string, int>> thirdCouponCodes = null, object reserved1 = null, object reserved2 = null)
        {
            // Goods come from the unsplit cart list, not the display list. With neither tickets
            // nor goods, the service is not called and null is returned.
            var tickets = CreateSubmitTicketsOrderModel();
            var goods = CreateSubmitGoodsOrderModel(GoodShoppingCartModelList);
            if (tickets == null && goods == null)
            {
                return null;
            }
            // Only the card number is sent, or null without a card.
            return Container.GetExportedValue<IDataService>().PromoCalculate(cardInfoModel == null ? null : cardInfoModel.CardNo,
                tickets, goods, couponCodes, thirdCouponCodes);
        }

        /// <summary>
        /// 把营销结果写到影票座位和展示卖品上,然后重算金额
        /// </summary>
        private void ApplyPromotion()
        {
            // Both fields are read once, before the UI work, so one pass uses a single consistent
            // pair.
            var promo = _promoCalculateModel;
            var selected = _selectedMarketingPromotionInfo;
            // Point mode needs a positive PointNum, and activity mode needs a non-blank code.
            // Point results take precedence over the activity, and the activity over the
            // calculated lists.
            bool useActivity = selected != null && !string.IsNullOrWhiteSpace(selected.ActivityCode);
            bool usePoint = promo != null && promo.IstoreOrderPromInfo != null && promo.IstoreOrderPromInfo.PointNum > 0;
            // Invoke is synchronous: a background caller waits until the prices and totals are
            // rebuilt on the UI thread.
            DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
            {
                if (TicketShoppingCartModels != null)
                {
                    foreach (var cart in TicketShoppingCartModels)
                    {
                        foreach (var seat in cart.ShoppingCartSeatModels)
                        {
                            var price = seat.SelectedTicketTypePriceModel;
                            // Every seat is reset before any source is applied, so a promotion
                            // removed since the last pass leaves nothing behind.
                            price.CardPrivilege = false;
                            price.CouponPromo = false;
                            price.IsMarketing = false;
                            price.IsMemberPoint = false;
                            price.ActivityCode = "";
                            price.ActivityName = "";
                            price.MerchandiseId = null;
                            price.PonitNum = 0;
                            if (!price.IsManualModify)
                            {
                                // Manually modified prices are kept. Otherwise the list price is
                                // rebuilt, for example 30 + 5 + 2 = 37.
                                price.RealPrice = price.TicketTypePrice + price.AreaPrice + price.AreaServiceFee;
                            }
                        }
                        // If point mode has no ticket list, the chain falls through to the
                        // activity, then to the calculated promotions.
                        if (usePoint && promo.IstoreOrderPromInfo.TicketPromotionList != null)
                        {
                            promo.IstoreOrderPromInfo.TicketPromotionList.ForEach(x => ConvertPoint(cart, x));
                        }
                        else if (useActivity && selected.TicketPrivileges != null)
                        {
                            selected.TicketPrivileges.ForEach(x => Convert(cart, x));
                        }
                        else if (promo != null && promo.TicketPromotionList != null)
                        {
                            promo.TicketPromotionList.ForEach(x => Convert(cart, x));
                        }
                        // The cart's promo price is taken after conversion, from its seat totals.
                        cart.PormoPrice = cart.TotalPormoPrice;
                    }
                }

                // Built new each time and assigned once at the end, so the binding sees a single
                // swap.
                var display = new ObservableCollection<GoodShoppingCartModel>();
                if (GoodShoppingCartModelList != null)
                {
                    // Like tickets, the point item list is used only when point mode applies and
                    // the list exists; otherwise the activity's goods privileges are used. ToList
                    // copies, so the conversion's removals leave the source lists intact.
                    var goodsPrivileges = usePoint && promo.IstoreOrderPromInfo.ItemPromotionList != null
                        ? promo.IstoreOrderPromInfo.ItemPromotionList.ToList()
                        : useActivity && selected.GoodsPrivileges != null ? selected.GoodsPrivileges.ToList() : null;
                    // The calculated item promotions are used only when neither point nor activity
                    // privileges apply.
                    var itemPromotions = goodsPrivileges == null && promo != null && promo.ItemPromotionList != null
                        ? promo.ItemPromotionList.ToList() : null;
                    foreach (var good in GoodShoppingCartModelList)
                    {
                        int matched = 0;
                        if (goodsPrivileges != null)
                        {
                            // Matched is how many entries the conversion removed from the copy.
                            // Each removed entry is treated as one unit of this good.
                            int before = goodsPrivileges.Count;
                            if (usePoint)
                            {
                                ConvertPoint(display, goodsPrivileges, good);
                            }
                            else
                            {
                                Convert(display, goodsPrivileges, good);
                            }
                            matched = before - goodsPrivileges.Count;
                        }
                        else if (itemPromotions != null)
                        {
                            int before = itemPromotions.Count;
                            Convert(display, itemPromotions, good);
                            matched = before - itemPromotions.Count;
                        }
                        // Units the result does not name keep the cart line as it is.
                        if (matched == 0)
                        {
                            // With no match, the cart object itself is shown.
                            display.Add(good);
                        }
                        else if (matched < good.ItemQuantity)
                        {
                            // The unmatched remainder stays at cart price: of 3 units with 2
                            // matched, a copy with quantity 1 is added.
                            display.Add(CopyGood(good, good.ItemQuantity - matched));
                        }
                    }
                }
                DisplayGoodShoppingCartModelList = display;
                // Runs only after the display list is in place, because the goods payable total is
                // read from it.
                CountAllMoney();
            }));
        }

        /// <summary>
        /// Copies the listed fields with a new quantity and shares the same package list.
        /// ActivityCode, MerchandiseId and PonitNum are not carried over.
        /// </summary>
        private static GoodShoppingCartModel CopyGood(GoodShoppingCartModel x, int quantity)
        {
            return new GoodShoppingCartModel
            {
                CategoryId = x.CategoryId,
                ItemCode = x.ItemCode,
                ItemName = x.ItemName,
                ItemType = x.ItemType,
                ItemPrice = x.ItemPrice,
                RealPrice = x.RealPrice,
                IsManualModify = x.IsManualModify,
                MemberFlag = x.MemberFlag,
                GoodPackageInfoList = x.GoodPackageInfoList,
                ItemQuantity = quantity
            };
        }

        #endregion

        #region 支付方式行与合计

        /// <summary>
        /// 增加一行支付方式并重算金额
        /// </summary>
        public void AddPaymentWay(PaymentWayObservableModel paymentWayObservableModel)
        {
            // Runs synchronously on the UI thread, because the bound collection changes and
            // CountAllMoney reads it.
            DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
            {
                PaymentWayObservableModels.Add(paymentWayObservableModel);
                CountAllMoney();
            }));
        }

        /// <summary>
        /// 移除一行支付方式并重算金额
        /// </summary>
        public void RemovePaymentWay(PaymentWayObservableModel paymentWayObservableModel)
        {
            DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
            {
                PaymentWayObservableModels.Remove(paymentWayObservableModel);
                CountAllMoney();
            }));
        }

        /// <summary>
        /// 重算总金额、优惠、已付和待付金额
        /// </summary>
        public void CountAllMoney()
        {
            // Example: tickets at 100 with a promo price of 80, goods at 50 shown as 40, and 100
            // paid give a total of 150, a discount of 30 and 20 still to pay.
            decimal ticketMoney = 0, ticketPay = 0, goodMoney = 0, goodPay = 0;
            if (TicketShoppingCartModels != null)
            {
                ticketMoney = TicketShoppingCartModels.Sum(x => x.TotalPrice);
                ticketPay = TicketShoppingCartModels.Sum(x => x.TotalPormoPrice);
            }
            if (GoodShoppingCartModelList != null)
            {
                // The original goods amount comes from the cart list, and the payable amount from
                // the display list.
                goodMoney = GoodShoppingCartModelList.Sum(x => x.OriginalPrice * x.ItemQuantity);
            }
            if (DisplayGoodShoppingCartModelList != null)
            {
                goodPay = DisplayGoodShoppingCartModelList.Sum(x => x.TotalMoney);
            }
            ToTalMoney = ticketMoney + goodMoney;
            PromoTicketMoney = ticketMoney - ticketPay;
            PromoGoodMoney = goodMoney - goodPay;
            PromoMoney = PromoTicketMoney + PromoGoodMoney;
            AlreadyPayMoney = PaymentWayObservableModels.Sum(x => x.Money);
            var stay = ticketPay + goodPay - AlreadyPayMoney;
            // Overpayment clamps the remaining amount to 0; ChangeMoney is not set here.
            StayPayMoney = stay > 0 ? stay : 0;
        }

        #endregion

        #region 下单数据

        /// <summary>
        /// 由影票购物车组装下单/营销计算用的影票数据,没有影票时为null
        /// </summary>
        private SubmitTicketsOrderModel CreateSubmitTicketsOrderModel()
        {
            // With no ticket cart, or an empty one, this returns null.
            if (TicketShoppingCartModels == null || TicketShoppingCartModels.Count == 0)
            {
                return null;
            }
            // TotalPrice uses promo prices. ChangePrice holds RealPrice only for manual seats, and
            // PointPrice only for point-redeemed ones, otherwise 0.
            return new SubmitTicketsOrderModel
            {
                TotalPrice = TicketShoppingCartModels.Sum(x => x.TotalPormoPrice),
                ScheduleList = TicketShoppingCartModels.Select(x => new SubmitTicketsOrderModel.Schedule
                {
                    ScheduleId = x.ScheduleInfoModel.ScheduleId,
                    LockOrderId = x.LockOrderId,
                    ShowDateTime = x.ScheduleInfoModel.ShowDateTime,
                    ScheduleKey = x.ScheduleInfoModel.ScheduleKey,
                    ThroughFlag = x.ScheduleInfoModel.ThroughStatus,
                    TicketList = x.ShoppingCartSeatModels.Select(seat => new SubmitTicketsOrderModel.Schedule.Seat
                    {
                        AreaTypeId = seat.AreaTypeId,
                        SeatCode = seat.SeatCode,
                        ActivityCode = seat.SelectedTicketTypePriceModel.ActivityCode,
                        TicketTypeId = seat.SelectedTicketTypePriceModel.TicketTypeId,
                        TicketTypeName = seat.SelectedTicketTypePriceModel.TicketTypeName,
                        TicketTypePrice = seat.SelectedTicketTypePriceModel.TicketTypePrice,
                        AreaTypeFee = seat.AreaPrice,
                        ServiceFee = seat.AreaServiceFee,
                        IsManualModify = seat.SelectedTicketTypePriceModel.IsManualModify,
                        ChangePrice = seat.SelectedTicketTypePriceModel.IsManualModify ? seat.SelectedTicketTypePriceModel.RealPrice : 0,
                        MerchandiseId = seat.SelectedTicketTypePriceModel.MerchandiseId,
                        PointNum = seat.SelectedTicketTypePriceModel.PonitNum,
                        PointPrice = seat.SelectedTicketTypePriceModel.IsMemberPoint ? seat.SelectedTicketTypePriceModel.RealPrice : 0
                    }).ToList()
                }).ToList()
            };
        }

        /// <summary>
        /// 由卖品列表组装下单/营销计算用的卖品数据,没有卖品时为null
        /// </summary>
        private SubmitGoodsOrderModel CreateSubmitGoodsOrderModel(ICollection<GoodShoppingCartModel> goods)
        {
            // With no goods, or an empty list, this returns null.
            if (goods == null || goods.Count == 0)
            {
                return null;
            }
            // OrderAmount is always 0. RealPrice is the average unit price, for example 45 over 3
            // gives 15, with zero quantity giving 0 instead of dividing.
            return new SubmitGoodsOrderModel
            {
                OrderType = SaleGoodMode,
                OrderAmount = 0,
                GoodsList = goods.Select(x => new SubmitGoodsOrderModel.Good
                {
                    CategoryId = x.CategoryId,
                    ItemCode = x.ItemCode,
                    ActivityCode = x.ActivityCode,
                    ItemName = x.ItemName,
                    ItemPrice = x.ItemPrice,
                    TotalMoney = x.TotalMoney,
                    OriginalPrice = x.OriginalPrice,
                    RealPrice = x.ItemQuantity == 0 ? 0 : x.TotalMoney / x.ItemQuantity,
                    ItemType = x.ItemType,
                    Count = x.ItemQuantity,
                    MemberFlag = x.MemberFlag,
                    MerchandiseId = x.MerchandiseId,
                    PointNum = x.PonitNum,
                    IsManualModify = x.IsManualModify,
                    ChangePrice = x.IsManualModify ? x.RealPrice : 0,
                    Packages = x.GoodPackageInfoList == null ? null : x.GoodPackageInfoList.Select(y => new SubmitGoodsOrderModel.Good.Package
                    {
                        GroupId = y.GroupId,
                        GroupName = y.GroupName,
                        GroupPrice = y.InitialPrice,
                        ItemType = y.ItemType,
                        ItemCode = y.ItemCode,
                        ItemName = y.ItemName,
                        Count = y.ItemQuantity,
                        ExtraMoney = y.ExtraMoney
                    }).ToList()
                }).ToList()
            };
        }

        #endregion

        #region 会员

        /// <summary>
        /// 验证码倒计时结束后允许再次发送
        /// </summary>
        private void SetSendCaptchaEnabled()
        {
            // Allows sending again and stops the countdown.
            _canSendVerificationCode = true;
            TimerAction = CountDownTimerAction.Stop;
        }

        private void OnShowCardDetailCommand()
        {
            // Without a card, nothing is shown.
            if (CardInfoModel != null)
            {
                ShowMemberCardInfoView(CardInfoModel);
            }
        }

        #endregion
    }
}
