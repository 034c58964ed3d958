/*
 * Backs the payment screen for a cart of tickets and goods. It holds the totals, the promotion
 * results and the chosen payment ways, and exposes the commands the view binds to. Member-account
 * payment is driven by PayMode: mode 1 checks a card password, and mode 3 checks an SMS code sent
 * to the member's phone. When that step throws no exception, PayMode becomes 2. The coupon and
 * member-point commands look up a configured payment way by code and forward it to
 * CommonPayCommand, so they are enabled only when it is. Slow work runs through
 * Task.Factory.StartNew with IsBusy set around it; errors become dialogs, and non-API exceptions
 * are also written to the system error log.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Modules.Pay.Model;
using SolnoVo.Modules.Pay.View;

namespace SolnoVo.Modules.Pay.ViewModel
{
    public partial class PaymentViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// 购物车数据列表
        /// </summary>
        private ObservableCollection<TicketShoppingCartModel> _shoppingCartModels;
     
        /// <summary>
        /// 总金额
        /// </summary>
        private decimal _toTalMoney;
        /// <summary>
        /// 已支付金额
        /// </summary>
        private decimal _alreadyPayMoney;
        /// <summary>
        /// 待支付金额
        /// </summary>
        private decimal _stayPayMoney;
        /// <summary>
        /// 卖品列表
        /// </summary>
        private ObservableCollection<GoodShoppingCartModel> _goodShoppingCartModelList;
        /// <summary>
        /// 影票总金额
        /// </summary>
        private decimal _totalTicketMoney;
        /// <summary>
        /// 卖品总金额
        /// </summary>
        private decimal _toTalGoodMoney;
       
        private Contract.Models.Good.SaleGoodMode _saleGoodMode;
        private string _saleGoodModeName;
        /// <summary>
        /// 用会员账户支付时候的内容显示在界面
        /// </summary>
        private string _memberBalancePayContent;

        /// <summary>
        /// 营销计算结果
        /// </summary>
        private PromoCalculateModel _promoCalculateModel;

        /// <summary>
        /// 支付方式列表
        /// </summary>
        private List<PaymentWayModel> _paymentWayModels;

        /// <summary>
        /// 卡信息
        /// </summary>
        private CardInfoModel _cardInfoModel;
        /// <summary>
        /// 账户信息
        /// </summary>
        private MemberAccountModel _memberAccountModel;
        /// <summary>
        /// 会员卡密码
        /// </summary>
        private string _password;

        /// <summary>
        /// 实际营销优惠,在后面支付过程中，支付方式会分摊优惠金额，改变实际金额；
        /// 在支付界面显示此优惠信息是以扣掉分摊金额之后的实际金额显示；
        /// </summary>
        private decimal _promoMoney;
       /// <summary>
        /// 营销影票优惠
        /// </summary>
        private decimal _promoTicketMoney;
        /// <summary>
        /// 营销卖品优惠
        /// </summary>
        private decimal _promoGoodMoney;
        /// <summary>
        /// 营销使用卖品原价
        /// </summary>
        private decimal _originalGoodMoney;

        /// <summary>
        /// 支付方式--1:会员卡余额支付;2:账户余额;3.短信验证码
        /// </summary>
        private int _payMode;
       
        /// <summary>
        /// 会员卡余额支付，是否是展示余额部分，这样做，这块备选方案就被排除在目前设计之外了
        /// </summary>
        private bool _isShowMemberBalance;

        /// <summary>
        /// 已选择的营销方案
        /// </summary>
        private PromoCalculateModel.PrevilegeInfo _selectedMarketingPromotionInfo;
      
        /// <summary>
        /// 会员营销方案
        /// </summary>
        private string _marketingButtonContent;
        /// <summary>
        /// 会员积分可用积分
        /// </summary>
        private string _memberTimesTips;

        /// <summary>
        /// 展示的卖品数据集
        /// </summary>
        private ObservableCollection<GoodShoppingCartModel> _displayGoodShoppingCartModelList;
    
        /// <summary>
        /// 优惠券按钮展示内容
        /// </summary>
        private string _couponButtonContent;
       
        /// <summary>
        /// 会员优惠券信息
        /// </summary>
        private ObservableCollection<PromoCouponInfoObservableModel> _promoCouponInfoObservableModels;
  
        /// <summary>
        /// 会员积分按钮展示内容
        /// </summary>
        private string _memberPointButtonContent;

        private bool _isChangeBarPay;

        /// <summary>
        /// 改变的金额
        /// </summary>
        private decimal _changeMoney;
        /// <summary>
        /// 返回
        /// </summary>
        public ICommand BackCommand
        {
            // Each read of a command property builds a new RelayCommand, so the view gets
            // whichever instance it reads at binding time; the state the handlers use lives in
            // this class's fields.
            get { return new RelayCommand(OnBackCommand); }
        }
        /// <summary>
        /// 清空支付方式
        /// </summary>
        public ICommand ClearPaymentWayCommand
        {
            get { return new RelayCommand(OnClearPaymentWayCommand); }
        }
          /// <summary>
        /// 通用支付
        /// </summary>
        public ICommand CommonPayCommand
        {
            get
            {
                // Takes the payment way the caller passes in. OnCanCommonPayCommand decides per
                // payment way, and the coupon and member-point commands route their checks and
                // execution through this command.
                return new RelayCommand<PaymentWayModel>(OnCommonPayCommand, OnCanCommonPayCommand);
            }
        }
        /// <summary>
        /// 会员卡余额支付
        /// </summary>
        public ICommand MemberCardPayCommand
        {
            get { return new RelayCommand(OnMemberCardPayCommand,OnCanMemberCardPayCommand); }
        }
         /// <summary>
        /// 删除支付方式
        /// </summary>
        public ICommand DeletePaymentWayCommand
        {
            get
            {
                // The parameter is a line from the chosen payment-way list, not a configured
                // PaymentWayModel; OnCanDeletePaymentWayCommand filters out lines that must stay.
                return new RelayCommand<PaymentWayObservableModel>(OnDeletePaymentWayCommand,OnCanDeletePaymentWayCommand);
            }
        }
         /// <summary>
        /// 会员卡充值
        /// </summary>
        public ICommand MemberCardRechargeCommand
        {
            get { return new RelayCommand(OnMemberCardRechargeCommand,OnCanMemberCardRechargeCommand); }
        }
         /// <summary>
        /// 账户余额支付
        /// </summary>
        public ICommand BalancePayCommand
        {
            get { return new RelayCommand(OnBalancePayCommand,OnCanBalancePayCommand); }
        }
        /// <summary>
        /// 查看会员卡详情
        /// </summary>
        public ICommand ShowCardDetialCommand
        {
            get { return new RelayCommand(OnShowCardDetailCommand); }
        }
         /// <summary>
        /// 营销方案
        /// </summary>
        public ICommand SelectMarketingInfoCommand
        {
            get { return new RelayCommand(OnSelectMarketingInfoCommand); }
        }
         /// <summary>
        /// 优惠券选择
        /// </summary>
        public ICommand CouponPayCommand
        {
            get { return new RelayCommand(OnCouponPayCommand,OnCanCouponPayCommand); }
        }
         /// <summary>
        /// 会员积分选择
        /// </summary>
        public ICommand MemberPointPayCommand
        {
            get { return new RelayCommand(OnMemberPointPayCommand,OnCanMemberPointPayCommand); }
        }

         /// <summary>
         /// Enabled only while _canSendVerificationCode is true. A send attempt clears that flag,
         /// and the countdown-finished command calls SetSendCaptchaEnabled.
         /// </summary>
         public RelayCommand SendCaptchaCommand
        {
            get { return new RelayCommand(OnSendCaptcha, CanSendCaptchaCommand); }
        }

        /// <summary>
        /// 倒计时结束
        /// </summary>
        public ICommand CountDonwFinishedCommand
        {
            get { return new RelayCommand(SetSendCaptchaEnabled); }
        }

        private bool CanSendCaptchaCommand()
        {
            
            return _canSendVerificationCode;
        }

        /// <summary>
        /// Sends the verification code to _memberMobile, the number held for the card, rather than
        /// _inputMobilePhone. The call runs on a background task so the screen can show IsBusy.
        /// </summary>
        private void OnSendCaptcha()
        {
            IsBusy = true;
            Task.Factory.StartNew(() =>
                {
                    try
                    {
                        Container.GetExportedValue<IDataService>().SendCaptcha(_memberMobile);
                        LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("验证码已发送"), LantatoDialogIcon.Success);
                    }
                  
                    catch (ApiException apiException)
                    {
                        LantatoDialog.ShowApiMessage(apiException);
                    }
                    catch (Exception exception)
                    {
                        LantatoDialog.ShowExceptionMessage(exception);
                        Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exception);
                    }
                    finally
                    {
                        // The finally block runs after a failed send as well, so the countdown
                        // still starts and resending stays disabled until the countdown-finished
                        // command fires.
                        TimerAction = CountDownTimerAction.Start;
                        _canSendVerificationCode = false;
                        IsBusy = false;
                    }
                });
        }

        /// <summary>
        /// 会员卡电话
        /// </summary>
        private string _memberMobile;
        /// <summary>
        /// 会员账户支付时候用
        /// </summary>
        private bool _canSendVerificationCode;
        /// <summary>
        /// 会员余额支付的时候验证码通讯
        /// </summary>
        private string _smsCode;
        private bool _showPaynetWays;

        /// <summary>
        /// 会员余额支付输入的电话
        /// </summary>
        private string _inputMobilePhone;

        /// <summary>
        /// Backing field for TimerAction; OnSendCaptcha sets it to Start to begin the resend
        /// countdown in the view.
        /// </summary>
        private CountDownTimerAction _timerAction;

        /// <summary>
        /// 会积分支持
        /// </summary>
        /// <returns></returns>
         private bool OnCanMemberPointPayCommand()
        {
            // Returns false when no configured payment way has the member-point code. Otherwise
            // enablement follows CommonPayCommand's check for that same payment way.
            var paymentWayViewData =
                PaymentWayModels.FirstOrDefault(x => x.PaymentMethodCode == PaymentWayCode.会员积分兑换.ToString());
            if (paymentWayViewData == null)
            {
                return false;
            }

            return CommonPayCommand.CanExecute(paymentWayViewData);
        }

        private void OnMemberPointPayCommand()
        {
            var paymentWayViewData =
                PaymentWayModels.FirstOrDefault(x => x.PaymentMethodCode == PaymentWayCode.会员积分兑换.ToString());
            // The null check mirrors the CanExecute lookup, so nothing runs when the
            // point-exchange payment way is absent from PaymentWayModels.
            if (paymentWayViewData != null)
            {
                CommonPayCommand.Execute(paymentWayViewData);
            }
        }

        /// <summary>
        /// 优惠券判断
        /// </summary>
        /// <returns></returns>
         private bool OnCanCouponPayCommand()
        {
            // Same pattern as the member-point check, keyed on the coupon payment-way code.
            var paymentWayViewData =
                PaymentWayModels.FirstOrDefault(x => x.PaymentMethodCode == PaymentWayCode.优惠券.ToString());
            if (paymentWayViewData == null)
            {
                return false;
            }

            return CommonPayCommand.CanExecute(paymentWayViewData);
        }

        private void OnCouponPayCommand()
        {
            var paymentWayViewData =
                PaymentWayModels.FirstOrDefault(x => x.PaymentMethodCode == PaymentWayCode.优惠券.ToString());
            if (paymentWayViewData != null)
            {
                CommonPayCommand.Execute(paymentWayViewData);
            }
        }

        /// <summary>
        /// Seeds the marketing dialog with the current selection, the privilege list (null before
        /// any promotion result exists) and the card. After the dialog call returns, the dialog's
        /// selection is copied back.
        /// </summary>
        private void OnSelectMarketingInfoCommand()
        {
            var view = new MarketingInfoView();
            var viewModel = new MarketingInfoViewModel();
            viewModel.SetData(SelectedMarketingPromotionInfo, PromoCalculateModel == null ? null : PromoCalculateModel.PrevilegeInfos,CardInfoModel);
            view.DataContext = viewModel;
            view.ShowStandardDialog();

            IsBusy = true;
            // The assignment sits inside a background task with its own handlers, so any exception
            // raised by the SelectedMarketingPromotionInfo setter becomes a dialog rather than
            // escaping the command.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    SelectedMarketingPromotionInfo = viewModel.SelectedMarketingPromotionInfo;
                }
                catch (ApiException exception)
                {
                    LantatoDialog.ShowApiMessage(exception);
                }
                catch (Exception exception)
                {
                    LantatoDialog.ShowExceptionMessage(exception);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exception);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        /// <summary>
        /// 会员卡余额支付能执行范围判断
        /// </summary>
        /// <returns></returns>
        private bool OnCanBalancePayCommand()
        {
            // In mode 1, the button needs a card, a non-blank password and a balance message that
            // is not the insufficient-balance text. In mode 3, it needs an account and a non-blank
            // SMS code. Any other mode, including 2, returns true, e.g. PayMode 2 with no card is
            // still enabled.
            if (_payMode == 1)
            {
                if (CardInfoModel == null)
                {
                    return false;
                }

                if (string.IsNullOrWhiteSpace(Password))
                {
                    return false;
                }

                if (MemberBalancePayContent == ResourceHelper.ToResourceString("余额不足请充值"))
                {
                    return false;
                }
            }
            else if (_payMode == 3)
            {
                if (MemberAccountModel == null)
                {
                    return false;
                }

                if (string.IsNullOrWhiteSpace(SmsCode))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 会员卡余额支付
        /// </summary>
        private void OnBalancePayCommand()
        {
            try
            {
                // Clearing the token first means that a validation returning null, or throwing,
                // leaves no token from an earlier attempt.
                Token = "";
                if (_payMode == 1)
                {
                    // In mode 1, the password is checked against the card number, and a non-null
                    // result supplies the token later payment steps can use.
                    var validateResult = Container.GetExportedValue<IDataService>()
                                                  .ValidatePassword(Password, CardInfoModel.CardNo, null, null);
                    if (validateResult != null)
                    {
                        Token = validateResult.Token;
                    }
                    // Only these two card types add a card-balance line here; for other card types
                    // the password check only sets the token.
                    if (CardInfoModel.CardType == CardTypeEnum.MemberColumnar ||
                        CardInfoModel.CardType == CardTypeEnum.MemberPoint)
                    {
                        // Nothing is added once the order is fully covered. The line carries the
                        // amount still due, or the whole balance when that is less.
                        if (StayPayMoney > 0)
                        {
                            // Example: with a balance of 80 and 120 still due, the line is 80 and
                            // 40 remains to be paid by other ways; with a balance of 200, the line
                            // is 120.
                            AddPaymentWay(new PaymentWayObservableModel
                                {
                                    Key = PaymentWayCode.CardBalance.ToString(),
                                    PayCode = CardInfoModel.CardNo,
                                    Money = Math.Min(CardInfoModel.Balance, StayPayMoney),
                                    PaymentWayCode = PaymentWayCode.CardBalance.ToString()
                                    ,Name = ResourceHelper.ToResourceString("会员卡")
                                });
                        }

                    }
                }
                else if (_payMode == 3)
                {
                    // Mode 3 verifies the code against the card's mobile number. If this call
                    // throws, control jumps to the catch blocks and PayMode is not changed.
                    Container.GetExportedValue<IDataService>().VerifyCaptcha(_memberMobile,_smsCode);
                }
              
                // Reached only when the chosen check completed without an exception. The screen
                // moves to mode 2, where OnCanBalancePayCommand no longer checks password or code.
                PayMode = 2;
            }
            catch (ApiException exception)
            {
                LantatoDialog.ShowApiMessage(exception);
            }
            catch (Exception exception)
            {
                LantatoDialog.ShowExceptionMessage(exception);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exception);
            }
        }

        /// <summary>
        /// 会员卡充值判断
        /// </summary>
        /// <returns></returns>
        private bool OnCanMemberCardRechargeCommand()
        {

            // Asks the data service for the current user's recharge right on every CanExecute
            // evaluation, so the button follows that right as it is at query time.
            return Container.GetExportedValue<IDataService>().CheckUserRights("POS_MEMBER_RECHARGE");
        }

        /// <summary>
        /// 会员卡充值
        /// </summary>
        private void OnMemberCardRechargeCommand()
        {
            // A null result from the quick-recharge view leaves the card and totals unchanged.
            var rechargeResultModel = Container.GetExportedValue<IMemberModule>().ShowQuickRechargeView(CardInfoModel);
            if (rechargeResultModel == null)
            {
                return;
            }
            // The new balance is written onto the shared card model before HanleCardInfo
            // recomputes the card-dependent display from it on a background task.
            CardInfoModel.Balance = rechargeResultModel.CardAmount;
          
            this.IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // 1.根据最新卡信息处理结果
                    HanleCardInfo(CardInfoModel);
                   
                }
                catch (ApiException exception)
                {
                    LantatoDialog.ShowApiMessage(exception);
                }
                catch (Exception exception)
                {
                    LantatoDialog.ShowExceptionMessage(exception);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exception);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        /// <summary>
        /// 已选支付方式显示在列表上面
        /// 判断能移除的支付方式，
        /// 不能移除的普通卡余额支付
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool OnCanDeletePaymentWayCommand(PaymentWayObservableModel arg)
        {
            // A null parameter, as when nothing is selected in the list, disables deletion.
            if (arg == null)
            {
                return false;
            }

            // Card-balance lines cannot be removed one by one; every other payment-way line can
            // be.
            if (arg.PaymentWayCode == PaymentWayCode.CardBalance.ToString())//将会员卡支付不能执行删除
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 删除已经选择的支付方式列表
        /// </summary>
        /// <param name="paymentWayObservableModel"></param>
        private void OnDeletePaymentWayCommand(PaymentWayObservableModel paymentWayObservableModel)
        {
            // DeletePaymentWay runs off the UI thread with IsBusy set, and its failures are
            // reported the same way as the other commands' failures.
            this.IsBusy = true;
            Task.Factory.StartNew(() =>
                {
                    try
                    {
                        DeletePaymentWay(paymentWayObservableModel);
                    }
                    catch (ApiException exception)
                    {
                        LantatoDialog.ShowApiMessage(exception);
                    }
                    catch (Exception exception)
                    {
                        LantatoDialog.ShowExceptionMessage(exception);
                        Container.GetExportedValue<ILogService>()
                                 .WriteSystemErrorLog(exception);
                    }
                    finally
                    {
                        this.IsBusy = false;
                    }
                });
        }

    }
}
