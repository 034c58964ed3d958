/*
 * Drives the management screen for one card: it shows the card, pages through five kinds of record
 * and runs card operations. Each record page is fetched inside RunBusy, copied into its observable
 * collection and mirrored to the double-screen module, which is also given the card itself.
 * Freeze, unfreeze, loss and cancel-loss go through Operate, which asks for confirmation, calls
 * the data service, then Refresh re-reads the card so its status and operation flags update. Other
 * operations open dialogs or navigate through the member module.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using SolnoVo.Modules.Member.View;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Member.ViewModel
{
    /// <summary>
    /// 会员卡管理:卡信息、各类记录(同步到客显),以及卡的各项操作
    /// </summary>
    public class CardDetailViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Rows per record page, sent with every record query.
        /// </summary>
        private const int PAGE_SIZE = 20;
        private readonly IDataService _dataService = Container.GetExportedValue<IDataService>();
        private readonly IDoubleScreenModule _doubleScreen = Container.GetExportedValue<IDoubleScreenModule>();
        private CardInfoModel _card;
        /// <summary>
        /// Starts at -1 so that the constructor's RecordIndex = 0 is a real change. Set returns
        /// false for an equal value, and the first page would then never load.
        /// </summary>
        private int _recordIndex = -1;
        private int _pageNo = 1;
        private int _totalPage = 1;
        private string _freezeReason;

        public CardDetailViewModel(CardInfoModel card)
        {
            // The collections must exist before RecordIndex is set, because that setter loads the
            // first page straight into them.
            PayLogs = new ObservableCollection<PayLogModel>();
            RechargeRecords = new ObservableCollection<RechargeRecordModel>();
            CouponRecords = new ObservableCollection<CouponRecordModel>();
            PointRecords = new ObservableCollection<MemberPointRecordModel>();
            Trades = new ObservableCollection<QueryMemberTradeModel>();
            Card = card;
            _doubleScreen.SetMemberCardInfo(card);
            RecordIndex = 0;
        }

        public CardInfoModel Card
        {
            get { return _card; }
            private set { Set(() => Card, ref _card, value); }
        }

        public ObservableCollection<PayLogModel> PayLogs { get; private set; }
        public ObservableCollection<RechargeRecordModel> RechargeRecords { get; private set; }
        public ObservableCollection<CouponRecordModel> CouponRecords { get; private set; }
        public ObservableCollection<MemberPointRecordModel> PointRecords { get; private set; }
        public ObservableCollection<QueryMemberTradeModel> Trades { get; private set; }

        /// <summary>
        /// 记录页签:0消费 1充值 2电子券 3积分 4交易;切换时加载第一页
        /// </summary>
        public int RecordIndex
        {
            get { return _recordIndex; }
            set
            {
                // Switching tab resets to page 1 before loading, so a page number from another tab
                // is never reused. Setting the same tab again does nothing.
                if (Set(() => RecordIndex, ref _recordIndex, value))
                {
                    PageNo = 1;
                    LoadRecords();
                }
            }
        }

        public int PageNo
        {
            get { return _pageNo; }
            set { Set(() => PageNo, ref _pageNo, value); }
        }

        public int TotalPage
        {
            get { return _totalPage; }
            set { Set(() => TotalPage, ref _totalPage, value); }
        }

        public string FreezeReason
        {
            get { return _freezeReason; }
            set { Set(() => FreezeReason, ref _freezeReason, value); }
        }

        /// <summary>
        /// Paging stays within 1..TotalPage: on page 1 Previous does nothing, and with TotalPage 1
        /// Next does nothing.
        /// </summary>
        public ICommand PreviousPageCommand { get { return new RelayCommand(() => { if (PageNo > 1) { PageNo--; LoadRecords(); } }); } }
        public ICommand NextPageCommand { get { return new RelayCommand(() => { if (PageNo < TotalPage) { PageNo++; LoadRecords(); } }); } }
        public ICommand BackCommand { get { return new RelayCommand(Back); } }
        /// <summary>
        /// Each getter builds a new RelayCommand whose can-execute reads the current card's flags.
        /// Freeze sends the typed FreezeReason, while unfreeze, loss and cancel-loss send only the
        /// card number.
        /// </summary>
        public ICommand FreezeCommand { get { return new RelayCommand(() => Operate("冻结", () => _dataService.CardFreeze(true, _card.CardNo, null, null, _freezeReason)), () => Can(c => c.CanFreezeCard)); } }
        public ICommand UnfreezeCommand { get { return new RelayCommand(() => Operate("解冻", () => _dataService.CardFreeze(false, _card.CardNo)), () => Can(c => c.CanUnfreezeCard)); } }
        public ICommand LossCommand { get { return new RelayCommand(() => Operate("挂失", () => _dataService.CardLoss(true, _card.CardNo)), () => Can(c => c.CanLossCard)); } }
        public ICommand CancelLossCommand { get { return new RelayCommand(() => Operate("解挂失", () => _dataService.CardLoss(false, _card.CardNo)), () => Can(c => c.CanCancelLoss)); } }
        public ICommand ModifyPasswordCommand { get { return new RelayCommand(ModifyPassword, () => Can(c => c.CanModifyPassword)); } }
        /// <summary>
        /// Either flag enables it, so a card that allows SMS password change but not reset still
        /// opens the reset dialog.
        /// </summary>
        public ICommand ResetPasswordCommand { get { return new RelayCommand(ResetPassword, () => Can(c => c.CanResetPassword || c.CanSmsModifyPassword)); } }
        public ICommand ReissueCardCommand { get { return new RelayCommand(() => ChangeCard(CardChangeOrderModel.REISSUE_CARD), () => Can(c => c.CanReissueCard)); } }
        public ICommand ChangeCardCommand { get { return new RelayCommand(() => ChangeCard(CardChangeOrderModel.CHANGE_CARD), () => Can(c => c.CanChangeCard)); } }
        public ICommand RefundCardCommand { get { return new RelayCommand(RefundCard, () => Can(c => c.CanRefundCard)); } }
        public ICommand RefundChargeCommand { get { return new RelayCommand(() => Module.GoRefundChargeView(_card), () => Can(c => c.CanRefundCharge)); } }
        /// <summary>
        /// Modify-info, merge and point-redeem have no can-execute check, so they stay enabled
        /// whatever the card's state.
        /// </summary>
        public ICommand ModifyMemberInfoCommand { get { return new RelayCommand(() => Module.GoModifyMemberInfoView(_card)); } }
        /// <summary>
        /// Activation is offered for a card in INIT status, or for one whose allowed operation
        /// types include the membership-fee operation.
        /// </summary>
        public ICommand ActivateCommand { get { return new RelayCommand(() => Module.GoCardActivityView(_card), () => Can(c => c.CardStatus == CardStatusEnum.INIT || c.CanOperTypeList.Contains(CardInfoModel.MEMBERSHIP_FEE))); } }
        public ICommand MergeCardCommand { get { return new RelayCommand(() => Module.GoCardMergeView(_card)); } }
        public ICommand PointRedeemCommand { get { return new RelayCommand(() => Module.GoPointRedeemView(_card)); } }
        /// <summary>
        /// Recharge replaces the whole view instead of navigating through Module; its view model is
        /// passed to SetWholeView as a factory lambda.
        /// </summary>
        public ICommand RechargeCommand { get { return new RelayCommand(() => MemberModule.SetWholeView(new RechargeView(), () => new RechargeViewModel(_card, false)), () => Can(c => c.CanRecharege)); } }

        private static MemberModule Module
        {
            // The cast to the concrete MemberModule reaches its navigation and result methods; an
            // export of another type would throw InvalidCastException.
            get { return (MemberModule)Container.GetExportedValue<IMemberModule>(); }
        }

        private bool Can(Func<CardInfoModel, bool> check)
        {
            // Returns false while no card is loaded, so flag-based commands are disabled instead
            // of dereferencing a null card.
            return _card != null && check(_card);
        }

        private void Back()
        {
            // Clears the member info from the double screen before leaving, so it stops showing
            // this card.
            _doubleScreen.CancelMemberInfo();
            Container.GetExportedValue<IMemberModule>().GoMemberView();
        }

        private void LoadRecords()
        {
            // Tab, page and card are snapshotted before RunBusy, so the query and the collection
            // it fills belong to the same request even if the properties change meanwhile.
            var index = _recordIndex;
            var pageNo = _pageNo;
            var card = _card;
            this.RunBusy(() =>
            {
                PageModel page = null;
                switch (index)
                {
                    case 0:
                        var payLogs = _dataService.GetPayLogs(card.CardNo, pageNo, PAGE_SIZE, out page);
                        PayLogs.Fill(payLogs);
                        _doubleScreen.SetPayLogs(card, PayLogs);
                        break;
                    case 1:
                        var recharges = _dataService.GetRechargeRecords(card.CardNo, pageNo, PAGE_SIZE, out page);
                        RechargeRecords.Fill(recharges);
                        _doubleScreen.SetRechargeRecords(card, RechargeRecords);
                        break;
                    case 2:
                        // Coupons are looked up by the card's AccountId rather than its card
                        // number, and this call takes the page out-parameter before the paging
                        // arguments.
                        var coupons = _dataService.GetCouponListByAccountId(card.AccountId, out page, pageNo, PAGE_SIZE);
                        CouponRecords.Fill(coupons);
                        _doubleScreen.SetCouponRecords(card, CouponRecords);
                        break;
                    case 3:
                        var points = _dataService.GetMemberPointRecords(card.CardNo, pageNo, PAGE_SIZE, out page);
                        PointRecords.Fill(points);
                        _doubleScreen.SetPointRedeemRecords(card, PointRecords);
                        break;
                    // Covers tab 4 and any other index.
                    default:
                        var trades = _dataService.QueryMemberTradeList(card.CardNo, card.CardType, 0, pageNo, PAGE_SIZE, out page);
                        Trades.Fill(trades);
                        _doubleScreen.SetMemberTradeList(card, Trades);
                        break;
                }
                // Clamps to at least one page: a null page model or a TotalPage of 0 gives 1, so
                // Next stays inert on an empty list.
                TotalPage = page == null || page.TotalPage < 1 ? 1 : page.TotalPage;
            });
        }

        /// <summary>
        /// 确认后执行卡操作,成功后重新取卡信息
        /// </summary>
        private void Operate(string name, Action operation)
        {
            // The name is run through ToResourceString once and reused in both the confirmation
            // text and the success toast.
            var text = name.ToResourceString();
            // Anything but OK cancels before any service call.
            if (LantatoDialog.ShowMessage(string.Format("确定{0}会员卡{1}?".ToResourceString(), text, _card.CardNo), "", MessageBoxButton.OKCancel) != MessageBoxResult.OK)
            {
                return;
            }
            this.RunBusy(() =>
            {
                // If operation throws, the toast and Refresh below are skipped, so the card shown
                // is not updated.
                operation();
                LantatoDialog.ShowToastMessage(text + "成功".ToResourceString(), LantatoDialogIcon.Success);
                Refresh();
            });
        }

        /// <summary>
        /// 重新取卡信息(卡状态和可操作项会变)
        /// </summary>
        public void Refresh()
        {
            // Looks the card up again by number and keeps the first match; with no match, the old
            // card stays on screen.
            var card = _dataService.GetCards(_card.CardNo).FirstOrDefault();
            if (card == null) return;
            // Card, the double screen and command state are updated through the UI dispatcher.
            // InvalidateRequerySuggested makes WPF re-check every can-execute against the new card
            // flags.
            DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
            {
                Card = card;
                _doubleScreen.SetMemberCardInfo(card);
                CommandManager.InvalidateRequerySuggested();
            }));
        }

        private void ModifyPassword()
        {
            // Result is read once ShowStandardDialog returns; the toast appears only when the
            // dialog's view model reports success.
            var viewModel = new ModifyPasswordViewModel(_card.CardNo, _card.Name, _card.IDNo);
            new ModifyPasswordView { DataContext = viewModel }.ShowStandardDialog();
            if (viewModel.Result)
            {
                LantatoDialog.ShowToastMessage("修改密码成功".ToResourceString(), LantatoDialogIcon.Success);
            }
        }

        private void ResetPassword()
        {
            var viewModel = new ResetPasswordViewModel(_card);
            new ResetPasswordView { DataContext = viewModel }.ShowStandardDialog();
            if (viewModel.Result)
            {
                LantatoDialog.ShowToastMessage("重置密码成功".ToResourceString(), LantatoDialogIcon.Success);
            }
        }

        private void ChangeCard(string changeType)
        {
            var viewModel = new ReissueOrChangeCardViewModel(_card, changeType);
            new ReissueOrChangeCardView { DataContext = viewModel }.ShowStandardDialog();
            // Unlike the password and refund dialogs, success here is a non-null Result, and the
            // whole view model is then passed to the module's result screen.
            if (viewModel.Result != null)
            {
                Module.ShowChangeCardResult(viewModel);
            }
        }

        private void RefundCard()
        {
            var viewModel = new RefundCardViewModel(_card);
            new RefundCardView { DataContext = viewModel }.ShowStandardDialog();
            if (viewModel.Result)
            {
                Module.ShowRefundCardResult(viewModel);
            }
        }
    }
}
