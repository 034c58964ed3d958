/*
 * Handles the member-card step of payment and resets payment state. HanleMemberPay asks the member
 * module for a card or an account, rejects unusable cards with a dialog, and passes the result to
 * one of two HanleCardInfo overloads. The card overload recalculates promotions, keeps only the
 * member payment way and picks a privilege. The account overload only stores the account and
 * enables SMS verification. ClearPaymentWay removes payment ways, coupons and credentials, and
 * optionally the member. OnClearPaymentWayCommand runs that clearing on a background task while
 * IsBusy is set.
 */
using System;
using System.Linq;
using System.Windows.Input;
using SolnoVo.Contract;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Modules.Pay.Model;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// 支付ViewModel
    /// </summary>
    public partial class PaymentViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Payment data is cleared before the main module navigates back and turns its paying flag
        /// off.
        /// </summary>
        private void OnBackCommand()
        {
            ClearData();
            Global.Container.GetExportedValue<IMainModule>().GoBackView();
            Global.Container.GetExportedValue<IMainModule>().SetIsPaying(false);
        }

        /// <summary>
        /// 当用户点击会员卡支付时处理相关信息
        /// </summary>
        /// <returns>处理是否成功</returns>
        public bool HanleMemberPay()
        {
            CardInfoModel cardInfoModel = null;
            MemberAccountModel memberAccountInfo = null;
            bool reslut = false;

            //当前是否配置无卡卡密状态，true为可查询
            var isCanQuery = Global.Container.GetExportedValue<IDataService>().CheckNoCardConfig(NoCardConfigEnum.EnterCardNumber);

            // Invoke blocks until the lookup finishes on the UI dispatcher, so reslut and both out
            // values are assigned before the checks below read them.
            DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
            {
                reslut = Global.Container.GetExportedValue<IMemberModule>().GetCardInfoForConsume(isCanQuery, out cardInfoModel, out memberAccountInfo);
            }));

            if (!reslut)
            {
                return false;
            }

            // A successful lookup that returns neither a card nor an account is still treated as a
            // failure.
            if (cardInfoModel == null && memberAccountInfo == null)
            {
                return false;
            }

            // When both a card and an account come back, the card wins and the account is ignored.
            if (cardInfoModel != null)
            {
                // After a manual price change, benefit and meter cards are refused; any other card
                // type goes on to the status checks.
                if (IsManualModify)
                {
                    if (cardInfoModel.CardType == CardTypeEnum.BENEFIT || cardInfoModel.CardType == CardTypeEnum.METER)
                    {
                        LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("订单已手动改价,不可使用权益卡/计次卡")
                            , "", System.Windows.MessageBoxButton.OK);
                        return false;
                    }
                }

                // Status checks run in this order: frozen, destroyed, lost, expired, not
                // activated. Each shows its own message and returns false before CanConsume is
                // consulted.
                if (cardInfoModel.CardStatus == CardStatusEnum.FROZEN)
                {
                    LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("该会员卡已冻结"), "", System.Windows.MessageBoxButton.OK);
                    return false;
                }

                if (cardInfoModel.CardStatus == CardStatusEnum.DESTROY)
                {
                    LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("该会员卡已注销"), "", System.Windows.MessageBoxButton.OK);
                    return false;
                }

                if (cardInfoModel.CardStatus == CardStatusEnum.LOSS)
                {
                    LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("该会员卡已挂失"), "", System.Windows.MessageBoxButton.OK);
                    return false;
                }

                if (cardInfoModel.CardStatus == CardStatusEnum.TIMEOUT_DISABLE)
                {
                    LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("该会员卡已过期"), "", System.Windows.MessageBoxButton.OK);
                    return false;
                }

                if (cardInfoModel.CardStatus == CardStatusEnum.INIT)
                {
                    LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("该会员卡未激活"), "", System.Windows.MessageBoxButton.OK);
                    return false;
                }

                if (cardInfoModel.CanConsume == false)
                {
                    // The card supplies its own text explaining why it cannot be used for
                    // consumption.
                    LantatoDialog.ShowMessage(cardInfoModel.GetCantConsumeMessage, "", System.Windows.MessageBoxButton.OK);
                    return false;
                }

                // Only reached when every card check has passed.
                HanleCardInfo(cardInfoModel);
            }
            else
            {
                HanleCardInfo(memberAccountInfo);
            }

            return true;
        }

        /// <summary>
        /// 更新响应数据
        /// </summary>
        /// <param name="cardInfoModel"></param>
        public void HanleCardInfo(CardInfoModel cardInfoModel)
        {

            // Promotions are recalculated with only the card as input.
            PromoCalculateModel = PromoCalculate(null, cardInfoModel, null, null, null);
            // Iterates a copy, so RemovePaymentWay can change the collection during the loop; only
            // the member payment way is left.
            PaymentWayObservableModels.ToList().ForEach(x =>
            {
                if (x.Key != PaymentWayCode.Member.ToString())
                {
                    RemovePaymentWay(x);
                }
            });

            if (PromoCalculateModel != null && PromoCalculateModel.PrevilegeInfos != null)
            {
                // Picks the privilege with the lowest remaining price that is strictly below the
                // overall remaining price. For example, with an overall price of 100 and
                // privileges at 90, 80 and 100, it picks 80; if none qualify, r is null.
                var r = PromoCalculateModel.PrevilegeInfos.Where(x => x.RemainPrice < PromoCalculateModel.RemainPrice).OrderBy(x => x.RemainPrice).FirstOrDefault();
                // A current selection with a non-blank activity code is kept in place of the best
                // offer.
                if (SelectedMarketingPromotionInfo != null && !string.IsNullOrWhiteSpace(SelectedMarketingPromotionInfo.ActivityCode))
                {
                    r = SelectedMarketingPromotionInfo;
                }

                if (r != null)
                {
                    SelectedMarketingPromotionInfo = r;
                }
                else
                {
                    // With no usable privilege, an empty-activity member placeholder is selected
                    // instead of null.
                    SelectedMarketingPromotionInfo = new PromoCalculateModel.PrevilegeInfo() { ActivityCode = "", UserType = (int)UserTypeEnum.Member };
                }
            }
            else
            {
                SelectedMarketingPromotionInfo = new PromoCalculateModel.PrevilegeInfo() { ActivityCode = "", UserType = (int)UserTypeEnum.Member };
            }

            StayPayMoney = StayPayMoney;
            CardInfoModel = cardInfoModel;
            ShowInputMobilePhone = false;
        }

        /// <summary>
        /// Unlike the card overload, this one neither recalculates promotions nor removes payment
        /// ways.
        /// </summary>
        public void HanleCardInfo(MemberAccountModel memberAccountInfo)
        {
            StayPayMoney = StayPayMoney;
            MemberAccountModel = memberAccountInfo;
            _memberMobile = MemberAccountModel.Mobile;
            ShowInputMobilePhone = false;
            _canSendVerificationCode = true;
        }

        /// <summary>
        /// 清除支付相关数据
        /// </summary>
        private void OnClearPaymentWayCommand()
        {
            // IsBusy is set on the calling thread before the task starts; the finally block resets
            // it whether clearing succeeds or throws.
            IsBusy = true;
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    ClearPaymentWay(false);
                    // Command availability is requeried on the UI thread, so buttons such as
                    // confirm reflect the cleared amounts.
                    DispatcherHelper.UIDispatcher.Invoke(new Action(CommandManager.InvalidateRequerySuggested));
                }
                catch (Contract.CustomException.ApiException apiException)
                {
                    LantatoDialog.ShowApiMessage(apiException);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        /// <summary>
        /// 清除支付相关数据
        /// </summary>
        /// <param name="isRetainMember">是否保留会员</param>
        public void ClearPaymentWay(bool isRetainMember)
        {
            Password = null;
            Token = null;
            // Every payment way is deleted, working from a copy of the collection.
            PaymentWayObservableModels.ToList().ForEach(DeletePaymentWay);
            // Passing true keeps the card, the account and the current promotion result; passing
            // false drops them and recalculates promotions without a card.
            if (CardInfoModel != null && isRetainMember == false)
            {
                PromoCalculateModel = PromoCalculate(null, null, null, null, null);
                CardInfoModel = null;
            }

            if (MemberAccountModel != null && isRetainMember == false)
            {
                MemberAccountModel = null;
            }

            if (PromoCouponInfoObservableModels != null)
            {
                PromoCouponInfoObservableModels.Clear();
            }
            // Totals are recounted only after every removal, then the phone input is shown again
            // and the SMS code is emptied.
            CountAllMoney();
            ShowInputMobilePhone = true;
            SmsCode = "";
        }

        /// <summary>
        /// 能否完成订单
        /// </summary>
        private bool OnCanConfirmPaymentCommand()
        {
            // Exact comparison: any nonzero remainder, even 0.01, keeps confirmation disabled.
            return StayPayMoney == 0;
        }
    }
}
