/*
 * A MEF-exported module that places member screens in the main window's whole-screen area and
 * shows a result page after each member operation. It also reads cards for its own screens and for
 * other modules. Navigation goes through SetWholeView, which builds the view model inside
 * CreateViewModel. A failing constructor therefore shows an error and leaves the current screen in
 * place. Card reading shows a modal ReadCardView and reads the view model's fields after the
 * dialog closes. ShowException and PrintSlip are the shared error and slip-printing helpers used
 * by the member view models.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Frame;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Modules.Member.View;
using SolnoVo.Modules.Member.ViewModel;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Member
{
    /// <summary>
    /// 会员模块:会员界面,以及为其他模块读卡
    /// </summary>
    [Export(typeof(IMemberModule))]
    [Export(typeof(IModule))]
    public class MemberModule : IModule, IMemberModule
    {
        /// <summary>
        /// Cached home view, created on first request by GetMemberView and reused afterwards.
        /// </summary>
        private MemberView _memberView;

        public string Initialize()
        {
            return null;
        }

        public decimal Priority
        {
            get { return 30; }
        }

        public void Dispose()
        {
        }

        #region 会员首页与各业务界面

        public object GetMemberView()
        {
            // 首页只建一次,之后返回同一个实例
            if (_memberView == null)
            {
                // This view model is built outside CreateViewModel. An exception from its
                // constructor therefore reaches the caller, and _memberView stays null for the
                // next attempt.
                _memberView = new MemberView { DataContext = new MemberViewModel() };
            }
            return _memberView;
        }

        public void GoMemberView()
        {
            Container.GetExportedValue<IMainModule>().SetWholeView(GetMemberView());
        }

        public void GoCustomMadeAndPresetView()
        {
            // Each navigation builds a new view and view model, so no state carries over from an
            // earlier visit.
            SetWholeView(new CardPresetListView(), () => new CardPresetListViewModel());
        }

        public void GoCardPresetDetailView(CardPresetDetailModel model, int mode = 0)
        {
            SetWholeView(new CardPresetDetailView(), () => new CardPresetDetailViewModel(model, mode));
        }

        public void GoOpenCardView()
        {
            // Shares the view with GoNoRealCardOpenCardView; only the constructor flag differs,
            // false here and true there.
            SetWholeView(new OpenCardView(), () => new OpenCardViewModel(false));
        }

        public void GoNoRealCardOpenCardView()
        {
            SetWholeView(new OpenCardView(), () => new OpenCardViewModel(true));
        }

        public void GoOpenCardSuccessView(OpenCardResultModel model, int mode)
        {
            // The screen receives only the listed fields of the result model.
            SetWholeView(new OpenCardSuccessView(), () => new OpenCardSuccessViewModel(model.CardNo, model.Name, model.CardType, model.Phone,
                model.ExpireDate, model.Balance, model.IdNo, model.PayAmount));
        }

        public void GoRechargeView()
        {
            SetWholeView(new RechargeView(), () => new RechargeViewModel(null, false));
        }

        public void GoRechargeSuccessView(RechargeResultModel model)
        {
            // The follow-up action reopens a fresh recharge screen. Amounts are shown with two
            // decimals, so 50 appears as 50.00.
            ShowResult("充值成功", GoRechargeView, "继续充值",
                Line("卡号", model.CardNo),
                Line("卡类型", model.CardTypeName),
                Line("充值金额", model.RechargeAmount.ToString("0.00")),
                Line("余额", model.Balance.ToString("0.00")),
                Line("有效期", model.ExpireDate),
                Line("活动", model.ActivityName));
        }

        public CardRechargeResultModel ShowQuickRechargeView(CardInfoModel cardInfo)
        {
            // When the view model constructor throws, the error is shown and null is returned
            // without opening the dialog. Otherwise the view model's Result is read after the
            // dialog closes.
            var viewModel = CreateViewModel(() => new RechargeViewModel(cardInfo, true));
            if (viewModel == null)
            {
                return null;
            }
            new QuickRechargeView { DataContext = viewModel }.ShowStandardDialog();
            return viewModel.Result;
        }

        public void GoRefundChargeSuccessView(decimal refundAmount, string cardNo, string cardType, decimal balance, string expireDare)
        {
            // The follow-up action opens the refund-charge screen without a preselected card.
            ShowResult("退充值成功", GoRefundChargeView, "继续退充值",
                Line("卡号", cardNo),
                Line("卡类型", cardType),
                Line("退款金额", refundAmount.ToString("0.00")),
                Line("余额", balance.ToString("0.00")),
                Line("有效期", expireDare));
        }

        public void GoModifyMemberInfoSuccessView(MemberAccountModel model)
        {
            // Mobile and ID numbers pass through CoverWithChar with 'x' before display.
            ShowResult("会员资料修改成功", GoCardManageView, "继续管理",
                Line("卡号", model.CardNo),
                Line("姓名", model.UserName),
                Line("手机号", model.Mobile.CoverWithChar(3, 4, 'x')),
                Line("证件号", model.IdCardNo.CoverWithChar(5, 9, 'x')),
                Line("生日", model.Birthday));
        }

        public void GoMemberActivationSuccessSuccessView(MemberActivationResultModel model)
        {
            ShowResult("激活成功", GoCardManageView, "继续管理",
                Line("卡号", model.CardNo),
                Line("卡类型", model.CardTypeName),
                Line("卡政策", model.CardPolicy),
                Line("会员费", model.MembershipFee.ToString("0.00")),
                Line("实收", model.PayAmount.ToString("0.00")),
                Line("余额", model.Balance.ToString("0.00")),
                Line("有效期", model.ExpireDate));
        }

        public void GoCardMergeSucessView(TransferCardResultModel transferCardResult)
        {
            ShowResult("合卡成功", GoCardManageView, "继续管理",
                Line("卡号", transferCardResult.CardNo),
                Line("卡类型", transferCardResult.CardTypeName),
                Line("卡政策", transferCardResult.CardPolicy),
                Line("姓名", transferCardResult.Name),
                Line("手机号", transferCardResult.Mobile.CoverWithChar(3, 4, 'x')),
                Line("余额", transferCardResult.Balance.ToString("0.00")),
                Line("积分", transferCardResult.MemberPoints.ToString()),
                Line("有效期", transferCardResult.ExpireDate));
        }

        #endregion

        #region 会员卡管理

        /// <summary>
        /// 读卡后进入该卡的管理界面
        /// </summary>
        public void GoCardManageView()
        {
            // Shows the read-card dialog; when it leaves CardInfo null, nothing changes on screen.
            var card = GetCardInfo(true);
            if (card != null)
            {
                ShowMemberCardDetailView(card);
            }
        }

        public void ShowMemberCardDetailView(CardInfoModel card)
        {
            SetWholeView(new CardDetailView(), () => new CardDetailViewModel(card));
        }

        public void GoRefundChargeView()
        {
            // The public entry points pass a null card; the internal overloads are the ones that
            // take a card already in hand.
            GoRefundChargeView(null);
        }

        internal void GoRefundChargeView(CardInfoModel card)
        {
            SetWholeView(new RefundChargeView(), () => new RefundChargeViewModel(card));
        }

        public void GoCardActivityView()
        {
            GoCardActivityView(null);
        }

        internal void GoCardActivityView(CardInfoModel card)
        {
            SetWholeView(new CardActivityView(), () => new CardActivityViewModel(card));
        }

        public void GoPointRedeemView()
        {
            GoPointRedeemView(null);
        }

        internal void GoPointRedeemView(CardInfoModel card)
        {
            SetWholeView(new PointRedeemView(), () => new PointRedeemViewModel(card));
        }

        internal void GoModifyMemberInfoView(CardInfoModel card)
        {
            SetWholeView(new ModifyMemberInfoView(), () => new ModifyMemberInfoViewModel(card));
        }

        internal void GoCardMergeView(CardInfoModel card)
        {
            SetWholeView(new CardMergeView(), () => new CardMergeViewModel(card));
        }

        internal void ShowChangeCardResult(ReissueOrChangeCardViewModel viewModel)
        {
            // The title depends on IsReissue, and both outcomes lead back to card management.
            ShowResult(viewModel.IsReissue ? "补卡成功" : "换卡成功", GoCardManageView, "继续管理",
                Line("原卡号", viewModel.Card.CardNo),
                Line("新卡号", viewModel.NewCardNo),
                Line("费用", viewModel.ChangeCost.ToString("0.00")));
        }

        internal void ShowRefundCardResult(RefundCardViewModel viewModel)
        {
            ShowResult("退卡成功", GoCardManageView, "继续管理",
                Line("卡号", viewModel.Card.CardNo),
                Line("退卡内余额", viewModel.RefundCardAmount.ToString("0.00")),
                Line("退卡费", viewModel.RefundCostAmount.ToString("0.00")),
                Line("销户费", viewModel.DestroyFee.ToString("0.00")),
                Line("实退", viewModel.RefundAmount.ToString("0.00")));
        }

        #endregion

        #region 读卡

        public CardInfoModel GetCardInfo(bool isCanQuery = true)
        {
            // ShowReadCardView returns the same view model after the dialog closes, so CardInfo is
            // whatever the dialog stored in it.
            var viewModel = ShowReadCardView(new ReadCardViewModel(isCanQuery));
            return viewModel.CardInfo;
        }

        public CardInfoModel GetCardInfo(string cardNo)
        {
            // Queries the data service directly by card number, with no dialog.
            return Container.GetExportedValue<IDataService>().GetCard(cardNo);
        }

        /// <summary>
        /// 刷卡,或输入卡号/手机号(可查询时);卡密码由支付界面自己校验
        /// </summary>
        public bool GetCardInfoForConsume(bool isCanQuery, out CardInfoModel cardInfo, out MemberAccountModel memberAccountInfo)
        {
            var viewModel = ShowReadCardView(new ReadCardViewModel(isCanQuery, false, true));
            cardInfo = viewModel.CardInfo;
            memberAccountInfo = viewModel.AccountInfo;
            // Succeeds when either a card or an account was found; the caller gets both values as
            // the dialog left them.
            return cardInfo != null || memberAccountInfo != null;
        }

        public string GetCardChip()
        {
            // Only the chip number is returned; it may be null or empty when no card was read.
            return ShowReadCardView(new ReadCardViewModel(false, true)).ChipNo;
        }

        /// <summary>
        /// 刷员工卡授权;系统设置仍需密码时,带着卡对应的帐号回到密码授权
        /// </summary>
        public bool GoReadCardForAuthorization(string userRight, out bool isBackPasswordAuthorization, out string account)
        {
            account = null;
            var viewModel = ShowReadCardView(new ReadCardViewModel(false, true, false, true));
            // The flag starts as the dialog's own choice, so that choice decides the fallback when
            // no chip is read.
            isBackPasswordAuthorization = viewModel.IsBackPassword;
            // Without a chip number there is no server call, and authorization fails.
            if (string.IsNullOrWhiteSpace(viewModel.ChipNo))
            {
                return false;
            }
            try
            {
                var dataService = Container.GetExportedValue<IDataService>();
                // CardAuth returns the card's account. When QueryAuthCardSet then reports true,
                // the card alone is not enough. The result is false with the fallback flag set,
                // and account prefills the password dialog in LoginModule.CheckAuthorization.
                account = dataService.CardAuth(viewModel.ChipNo, ManagementHelper.GetMacAddress(), userRight);
                if (dataService.QueryAuthCardSet())
                {
                    isBackPasswordAuthorization = true;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Every exception is shown and authorization fails; the fallback flag keeps the
                // value it had at that point.
                ShowException(ex);
                return false;
            }
        }

        private static ReadCardViewModel ShowReadCardView(ReadCardViewModel viewModel)
        {
            new ReadCardView { DataContext = viewModel }.ShowStandardDialog();
            return viewModel;
        }

        #endregion

        #region 帮助方法

        /// <summary>
        /// 建好视图模型后放到主窗体整屏区域;建立时出错(如取数据失败)则提示并留在当前界面
        /// </summary>
        internal static void SetWholeView<T>(System.Windows.FrameworkElement view, Func<T> createViewModel) where T : class
        {
            var viewModel = CreateViewModel(createViewModel);
            if (viewModel == null)
            {
                return;
            }
            // DataContext is assigned only after construction succeeded, so a failing view model
            // never reaches the main window.
            view.DataContext = viewModel;
            Container.GetExportedValue<IMainModule>().SetWholeView(view);
        }

        private static T CreateViewModel<T>(Func<T> createViewModel) where T : class
        {
            try
            {
                // Any exception is turned into a shown message and a null result; the class
                // constraint on T makes null a valid return.
                return createViewModel();
            }
            catch (Exception ex)
            {
                ShowException(ex);
                return null;
            }
        }

        internal static void ShowException(Exception ex)
        {
            // Server-reported errors are shown without logging; all other exceptions are logged
            // before the message is shown.
            if (ex is ApiException)
            {
                LantatoDialog.ShowApiMessage(ex);
            }
            else
            {
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                LantatoDialog.ShowExceptionMessage(ex);
            }
        }

        /// <summary>
        /// 会员凭证(开卡、充值、换卡/补卡):打印设置开启时备好凭证,按设置的份数打印,同支付界面的会员消费凭证;
        /// 出错或打印失败只提示,不影响已完成的业务
        /// </summary>
        internal static void PrintSlip<T>(PrintBillType billType, string failText, Func<T> prepare, Func<T, bool> print)
        {
            try
            {
                var printSetModel = Container.GetExportedValue<IDataService>().GetPrintSetModel(billType);
                // A missing setting, printing turned off, or a count of zero or less skips both
                // preparing and printing the slip.
                if (printSetModel == null || !printSetModel.IsPrintFlag || printSetModel.PrintCount <= 0)
                {
                    return;
                }
                // The slip is prepared once and the same object is passed to every copy.
                var slip = prepare();
                var printResult = false;
                for (var i = 0; i < printSetModel.PrintCount; i++)
                {
                    // printResult is overwritten on each pass, so the check below sees only the
                    // outcome of the last copy.
                    printResult = print(slip);
                }
                if (!printResult)
                {
                    // The failure text is localized through ToResourceString before it is shown.
                    LantatoDialog.ShowMessage(failText.ToResourceString(), "", MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                // An exception from the settings lookup, prepare or print is only reported, so the
                // caller's completed operation is not affected.
                ShowException(ex);
            }
        }

        private static KeyValueModel Line(string label, string value)
        {
            // Only the label is localized; the value is shown exactly as given.
            return new KeyValueModel { Key = label.ToResourceString(), Value = value };
        }

        /// <summary>
        /// 结果界面:标题、各行内容,回会员首页或继续同一业务
        /// </summary>
        private static void ShowResult(string title, Action next, string nextText, params KeyValueModel[] lines)
        {
            // The title and button text are localized, and the lines are copied into a new list
            // for the result view model.
            SetWholeView(new ResultView(), () => new ResultViewModel(title.ToResourceString(), new List<KeyValueModel>(lines), next, nextText.ToResourceString()));
        }

        #endregion
    }
}
