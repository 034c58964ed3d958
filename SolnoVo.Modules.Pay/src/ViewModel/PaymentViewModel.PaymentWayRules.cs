/*
 * Decides which payment ways the cashier may add or use, submits member card or member account
 * payments, and recalculates promotions when a payment way is removed. OnCanMemberCardPayCommand
 * gates OnMemberCardPayCommand by _payMode: mode 1 needs a card and a password, and mode 3 needs a
 * member account and an SMS code. OnMemberCardPayCommand runs on a background task, checks the
 * password or SMS code, builds the payment list and passes it with PromoCalculateModel to
 * SubmitOrder, using IsBusy to block re-entry. DeletePaymentWay recomputes PromoCalculateModel
 * from the remaining coupon or account entries, removes the entry, and then recounts totals
 * through CountAllMoney. OnCanCommonPayCommand enforces the exclusion rules among coupon, account,
 * points and member card payments against PaymentWayObservableModels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Modules.Pay.Model;
using SolnoVo.Infrastructure.LantatoViewModel;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// 共通的支付相关的ViewModel
    /// </summary>
    public partial class PaymentViewModel : LantatoViewModelBase
    {
        #region 支付方式改变时的处理(包括发短息，修改优惠和送赠送的优惠券，)

        /// <summary>
        /// Any _payMode other than 1 or 3 returns true without checks. In mode 1 a gift card passes
        /// whatever its balance, and other cards need Balance of at least StayPayMoney: a balance
        /// of 50 with 60 due gives false, and 60 with 60 due gives true.
        /// </summary>
        private bool OnCanMemberCardPayCommand()
        {

            //密码支付模式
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

                //如果是赠送卡的话，不校验余额
                if (CardInfoModel.CardType == CardTypeEnum.GIFT)
                {
                    return true;
                }

                //判断余额是否用余额
                if (CardInfoModel.Balance < StayPayMoney)
                {
                    return false;
                }
            }
            //会员账户支付模式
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

        private void OnMemberCardPayCommand()
        {

            var isSccuessful = false;
            // IsBusy is set before the task starts, so a second click while a submission is
            // pending returns at once.
            if (IsBusy) return;
            IsBusy = true;

            Task.Factory.StartNew(() => {
                try
                {
                    // Token is cleared first, so when ValidatePassword returns null the token
                    // stays empty instead of keeping the value from an earlier attempt.
                    Token = "";

                    // Stays null on the SMS path, so SubmitOrder receives no explicit payment way
                    // list in that mode.
                    List<PaymentWayModel> paymentWayModelList = null;

                    //密码验证
                    if (_payMode == 1)
                    {
                        // Any exception thrown here skips SubmitOrder and is shown by the catch
                        // blocks below, while a null result only leaves Token empty.
                        var validatePasswordResult = Container.GetExportedValue<IDataService>().ValidatePassword(Password, CardInfoModel.CardNo, null, null);

                        if (validatePasswordResult != null)
                        {
                            Token = validatePasswordResult.Token;
                        }

                        // While money is still due, the whole StayPayMoney is charged to the card
                        // number as a single member card payment.
                        if (StayPayMoney > 0)
                        {
                            var pwm = new PaymentWayModel()
                            {
                                PayAmount = StayPayMoney,
                                PayCode = CardInfoModel.CardNo,
                                PaymentMethodCode = PaymentWayCode.MemberCard.ToString(),
                                PaymentMethodName = "会员卡".ToResourceString(),
                            };

                            paymentWayModelList = new List<PaymentWayModel>()
                    {
                        pwm
                    };
                        }
                        else
                        {
                            // When nothing remains due (StayPayMoney zero or below), the card type
                            // picks the entry: consumption cards still record a member card entry
                            // with the card number, and all other cards record a cash entry with
                            // no PayCode.
                            PaymentWayModel pwm = null;
                            if (CardInfoModel.CardType == CardTypeEnum.ConsumeCard
                                 || CardInfoModel.CardType == CardTypeEnum.ConsumeAndCouponCard)
                            {
                                //消费卡支付
                                pwm = new PaymentWayModel()
                                {
                                    PayAmount = StayPayMoney,
                                    PayCode = CardInfoModel.CardNo,
                                    PaymentMethodCode = PaymentWayCode.MemberCard.ToString(),
                                    PaymentMethodName = "会员卡".ToResourceString(),
                                };

                                paymentWayModelList = new List<PaymentWayModel>()
                            {
                                pwm
                            };
                            }
                            else
                            {
                                //赠送卡支付,传现金
                                pwm = new PaymentWayModel()
                                {
                                    PayAmount = StayPayMoney,
                                    PaymentMethodCode = PaymentWayCode.RMB.ToString(),
                                    PaymentMethodName = "现金".ToResourceString()
                                };

                                paymentWayModelList = new List<PaymentWayModel>()
                            {
                                pwm
                            };
                            }
                        }
                    }
                    //会员短信验证码验证
                    else
                    {
                        // SMS mode checks the captcha against the member's mobile number, and an
                        // exception here aborts before SubmitOrder.
                        Container.GetExportedValue<IDataService>().VerifyCaptcha(_memberMobile, _smsCode);
                    }

                    // Both paths submit the current PromoCalculateModel, so the promotion result
                    // that was computed before this command ran is the one sent.
                    isSccuessful = SubmitOrder(paymentWayModelList, PromoCalculateModel);
                }
                catch (ApiException apiException)
                {
                    // API errors are only shown to the user, while other exceptions are shown and
                    // also written to the system error log.
                    LantatoDialog.ShowApiMessage(apiException);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    // Cleared in finally, so the command becomes usable again after success or
                    // after any failure.
                    IsBusy = false;
                }
            });
           
        }

        
        /// <summary>
        /// 删除支付方式
        /// </summary>
        /// <param name="paymentWayObservableModel"></param>
        public void DeletePaymentWay(PaymentWayObservableModel paymentWayObservableModel)
        {
            #region  ,取消会员卡，电子券支付逻辑

            // Coupon removal passes the remaining coupon entries as PayCode/CouponApply pairs,
            // leaving out the one being removed, so promotions are recalculated without it.
            if (paymentWayObservableModel.PaymentWayCode == PaymentWayCode.优惠券.ToString())
            {

                //判断移除的是不是适用于优惠券的
                var useToPromotion =
                    PaymentWayObservableModels.Where(
                        x => x.Key == PaymentWayCode.优惠券.ToString() && x.PayCode != paymentWayObservableModel.PayCode)
                        .Select(
                            x => new KeyValueModel<string, int>() { Key = x.PayCode, Value = x.CouponApply })
                        .ToList();



                #region 会员名单优惠券价格优惠促销规则不进行重新计算提交批注：该规则不进行重新计算提交

                //判断排除列表是不是为空
                if (ExcludePromoCodeList == null)
                {
                    // ExcludePromoCodeList is created on first use, and a removed code is added
                    // only if it is absent, so each removed coupon code appears once.
                    ExcludePromoCodeList = new List<string>();
                }

                //如果该值没有包含在排除的列表中，那么加入列表
                if (ExcludePromoCodeList.Exists(x => x == paymentWayObservableModel.PayCode) == false)
                {
                    ExcludePromoCodeList.Add(paymentWayObservableModel.PayCode);
                }
                #endregion



                // The recalculation runs before RemovePaymentWay while the entry is still in the
                // collection; the filter above has already left it out of the inputs.
                PromoCalculateModel = this.PromoCalculate(useToPromotion, CardInfoModel, null, null, null);

                //移除支付方式
                RemovePaymentWay(paymentWayObservableModel);

                //如果界面有优惠券的列表存在，那么修改优惠券列表中对应的值为未选择
                if (PromoCouponInfoObservableModels != null)
                {
                    // Unticks the matching coupon in the on-screen list so the list agrees with
                    // the remaining payment ways. A missing list or a missing match is ignored.
                    var promoCouponInfoObservableModel =
                        PromoCouponInfoObservableModels.FirstOrDefault(
                            x => x.PromoCouponInfo.CouponCode == paymentWayObservableModel.PayCode);

                    if (promoCouponInfoObservableModel != null)
                    {
                        //如果优惠券列表中有这个数据，那么修改对应的值为不选择
                        promoCouponInfoObservableModel.IsChecked = false;
                    }
                }
            }

            else if (paymentWayObservableModel.PaymentWayCode == PaymentWayCode.Accountcharge.ToString())
            {
                //判断移除的是不是适用于优惠券的
                var useToPromotion =
                    PaymentWayObservableModels.Where(
                        x => x.Key == PaymentWayCode.Accountcharge.ToString() && x.PayCode != paymentWayObservableModel.PayCode)
                        .Select(
                            x => new KeyValueModel<string, int>() { Key = x.PayCode, Value = x.Number })
                        .ToList();

                // Account charges follow the same pattern, passing the remaining entries as
                // PayCode/Number pairs in the third PromoCalculate argument instead of the first.
                PromoCalculateModel = this.PromoCalculate(null, CardInfoModel, useToPromotion, null, null);

                //移除支付方式
                RemovePaymentWay(paymentWayObservableModel);
            }

            //积分抵扣
            else if (paymentWayObservableModel.PaymentWayCode == PaymentWayCode.Privilege.ToString())
            {
                // Points deduction recalculates with only the card, passing null for every list
                // argument.
                PromoCalculateModel = this.PromoCalculate(null, CardInfoModel, null, null, null);

                //移除支付方式
                RemovePaymentWay(paymentWayObservableModel);
            }
            else
            {
                // Other payment ways are removed without recalculating promotions.
                RemovePaymentWay(paymentWayObservableModel);
            }



            #endregion

            // Totals are recounted after the removal in every branch.
            CountAllMoney();
        }
        #endregion

        #region 共用的支付命令

        /// <summary>
        /// 共用的支付命令判断方法
        /// </summary>
        private bool OnCanCommonPayCommand(PaymentWayModel paymentWayModel)
        {
            if (paymentWayModel == null)
            {
                return false;
            }

            //没有积分的会员卡不允许再抵扣了
            if (CardInfoModel != null && CardInfoModel.MemberPoints == 0 && paymentWayModel.PaymentMethodCode == PaymentWayCode.Privilege.ToString())
            {
                return false;
            }

            //电子券，会员账户，积分抵扣状态，手动修改促销时不允许添加
            if (
                paymentWayModel.PaymentMethodCode == PaymentWayCode.ElectronicCoupon.ToString()
                || paymentWayModel.PaymentMethodCode == PaymentWayCode.Accountcharge.ToString()
                || paymentWayModel.PaymentMethodCode == PaymentWayCode.Privilege.ToString())
            {
                // While promotions are being edited by hand, coupon, account and points payments
                // are all disabled.
                if (IsManualModify)
                {
                    return false;
                }
            }
            //如果支付方式是积分抵扣，同时支付方式里已经选择了优惠券或者会员账户，那么也不允许再使用
            if (paymentWayModel.PaymentMethodCode == PaymentWayCode.Privilege.ToString())
            {
                // Points cannot be added once a coupon or an account charge is already present.
                if (PaymentWayObservableModels.ToList().Exists(x => x.PaymentWayCode == PaymentWayCode.ElectronicCoupon.ToString()
                                                                    || x.PaymentWayCode ==
                                                                    PaymentWayCode.Accountcharge.ToString()))
                {
                    return false;
                }
            }

            if (paymentWayModel.PaymentMethodCode == PaymentWayCode.ElectronicCoupon.ToString()
                    || paymentWayModel.PaymentMethodCode == PaymentWayCode.MemberCard.ToString()
                    || paymentWayModel.PaymentMethodCode == PaymentWayCode.Accountcharge.ToString())
            {
                // The reverse rule: coupon, member card and account payments cannot be added once
                // a points entry exists.
                if (PaymentWayObservableModels.ToList().Exists(x => x.PaymentWayCode == PaymentWayCode.Privilege.ToString()))
                {
                    return false;
                }

                //判断是否是通票的情况，如果是的话，那么不允许使用这些支付方式
                if (TicketShoppingCartModels != null)
                {
                    // Only the first cart item's schedule is checked. When it is a through ticket,
                    // coupon, member card and account payments are refused.
                    var firstTicketShoppingCart = TicketShoppingCartModels.FirstOrDefault();
                    if (firstTicketShoppingCart != null && firstTicketShoppingCart.ScheduleInfoModel.ThroughStatus)
                    {
                        return false;
                    }
                }
            }

            //当支付方式中有会员账户支付，就不能用会员卡
            if (PaymentWayObservableModels != null && paymentWayModel.PaymentMethodCode == PaymentWayCode.MemberCard.ToString())
            {
                // A member card is refused once an account charge is present.
                if (PaymentWayObservableModels.ToList().Exists(x => x.PaymentWayCode == PaymentWayCode.Accountcharge.ToString()))
                {
                    return false;
                }
            }

            //发短信提交的情况
            if (PayMode == 2)
            {
                // In SMS submission mode (PayMode 2), all four member-linked payment ways are
                // refused.
                if (paymentWayModel.PaymentMethodCode == PaymentWayCode.MemberCard.ToString()
                || paymentWayModel.PaymentMethodCode == PaymentWayCode.ElectronicCoupon.ToString()
                || paymentWayModel.PaymentMethodCode == PaymentWayCode.Accountcharge.ToString()
                || paymentWayModel.PaymentMethodCode == PaymentWayCode.Privilege.ToString())
                {
                    return false;
                }
            }

            //判断是不是营销产品会员卡，如果是，那么不考虑当前票种的支持支付方式只受活动的支持支付方式的控制
            if (CardInfoModel == null || CardInfoModel.CardType != CardTypeEnum.MarketingProductCard)
            {
                //判断赠送的活动支持的支付方式 ，如果支付方式不包含在赠送的支持支付方式中，那么不允许操作
                if (SelectedMarketingPromotionInfo != null
                    && string.IsNullOrWhiteSpace(SelectedMarketingPromotionInfo.ActivityCode) == false
                    && SelectedMarketingPromotionInfo.SupportPayments != null
                    && SelectedMarketingPromotionInfo.SupportPayments.Count > 0)
                {
                    //判断支付方式是否包含在需要支持的支付方式中，
                    if (SelectedMarketingPromotionInfo.SupportPayments.Exists(x => x == paymentWayModel.PaymentMethodCode))
                    {
                        // When the selected promotion has an activity code and a non-empty
                        // SupportPayments list, that list alone decides the result and the checks
                        // below are skipped; for example, cash is allowed only if it is listed.
                        // Marketing product cards bypass this rule.
                        return true;
                    }
                    return false;
                }
            }



            // Coupon and account charges exclude each other, so whichever is already present
            // blocks the other.
            if (PaymentWayObservableModels != null)
            {
                //已有优惠券支付时，不允许会员账户支付
                if (paymentWayModel.PaymentMethodCode == PaymentWayCode.Accountcharge.ToString())
                {
                    if (PaymentWayObservableModels.ToList().Exists(x => x.PaymentWayCode == PaymentWayCode.ElectronicCoupon.ToString()))
                    {
                        return false;
                    }
                }

                //已有会员账户支付时，不允许优惠券支付
                if (paymentWayModel.PaymentMethodCode == PaymentWayCode.ElectronicCoupon.ToString())
                {
                    if (PaymentWayObservableModels.ToList().Exists(x => x.PaymentWayCode == PaymentWayCode.Accountcharge.ToString()))
                    {
                        return false;
                    }
                }

                //会员账户支付和优惠券支付模式的互斥条件
                if (PaymentWayObservableModels.Any(x => x.PaymentWayCode == PaymentWayCode.ElectronicCoupon.ToString()))
                {
                    if (paymentWayModel.PaymentMethodCode == PaymentWayCode.Accountcharge.ToString())
                    {
                        return false;
                    }
                }
                else if (PaymentWayObservableModels.Any(x => x.PaymentWayCode == PaymentWayCode.Accountcharge.ToString())
                    && paymentWayModel.PaymentMethodCode == PaymentWayCode.ElectronicCoupon.ToString())
                {
                    return false;
                }
            }
            // A payment way that no rule above refused is allowed.
            return true;
        }

        #endregion

    }
}
