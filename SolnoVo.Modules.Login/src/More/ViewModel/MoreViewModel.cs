/*
 * Backs the menu of extra functions: it decides which entries are visible and opens the screen
 * behind each one. The constructor sets each visibility flag from a CheckUserRights call with its
 * own right code, with two exceptions. IsShowGoodSaleDetail is fixed to false, and
 * IsShowDoubleScreenButton follows the current workstation. Most commands build their view through
 * the ticket or goods module, or as a local view paired with a new view model, and pass it to
 * IMainModule.SetWholeView. The double-screen and sales-status commands call their own modules
 * instead. Four handlers first call ILoginModule.CheckAuthorization with a separate _AUTH code and
 * return without action on refusal.
 */
using SolnoVo.Contract;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Modules.Login.More.View;

namespace SolnoVo.Modules.Login.More.ViewModel
{
    public class MoreViewModel : LantatoViewModelBase
    {
        public MoreViewModel()
        {
            var dataService = Global.Container.GetExportedValue<IDataService>();
            // Rights are read once, here, when the menu is constructed. Each flag pairs with one
            // right code, so adding a menu entry means adding both a flag and a CheckUserRights
            // call.
            IsShowPickTicket = dataService.CheckUserRights("POS_OTHERS_TICKET_PICK");
            IsShowVerifyTicket = dataService.CheckUserRights("POS_OTHERS_TICKET_CHECK");
            IsShowRefundTicket = dataService.CheckUserRights("POS_OTHERS_TICKET_REFUND");
            IsShowPastSaleApply = dataService.CheckUserRights("POS_OTHERS_TICKET_ACTUALIZAR");
            IsShowPickGood = dataService.CheckUserRights("POS_OTHERS_GOODS_PICK");
            IsShowRefundGood = dataService.CheckUserRights("POS_OTHERS_GOODS_REFUND");
            IsShowReprintReceipt = dataService.CheckUserRights("POS_OTHERS_AGAIN_PRINT");
            // Fixed to false, so this flag ignores rights entirely, even though
            // GoodSaleDetailCommand still exists.
            IsShowGoodSaleDetail = false;
            IsShowRefundTicketApply = dataService.CheckUserRights("POS_OTHERS_TICKET_REFUND_MANAGER");
            IsPastSaleApplyManage = dataService.CheckUserRights("POS_OTHERS_TICKET_ACTUALIZAR_MANAGER");
            IsShowPullMoney = dataService.CheckUserRights("POS_OTHERS_PULL_MONEY");
            IsShowBingEmployeeCard = dataService.CheckUserRights("POS_OTHERS_BINDING_EMPLOYEE_CARD");
            // Visibility uses POS_OTHERS_GIFTCOUPON. Inside the gift coupon screen, confirming a
            // coupon checks the separate code POS_OTHERS_GIFTCOUPON_AUTH.
            IsShowGiftCoupon = dataService.CheckUserRights("POS_OTHERS_GIFTCOUPON");
            // The customer screen button is offered where the workstation uses a customer screen.
            var workstation = dataService.GetCurrentWorkstationModel();
            // A null workstation hides the button instead of throwing.
            IsShowDoubleScreenButton = workstation != null && workstation.UseClientScreen;
            
        }

        /// <summary>
        /// Every command property returns a new RelayCommand on each read, and none has a
        /// CanExecute. Availability is therefore controlled only by the visibility flags and by the
        /// authorization checks inside the handlers.
        /// </summary>
        public System.Windows.Input.ICommand PickTicketCommand
        {
            get
            {
                return new RelayCommand(OnPickTicketCommand);
            }
        }

        public System.Windows.Input.ICommand RefundTicketCommand
        {
            get
            {
                return new RelayCommand(OnRefundTicketCommand);
            }
        }

        public System.Windows.Input.ICommand RefundTicketApplyCommand
        {
            get
            {
                return new RelayCommand(OnRefundTicketApplyCommand);
            }
        }

        public System.Windows.Input.ICommand VerifyTicketCommand
        {
            get
            {
                return new RelayCommand(OnVerifyTicketCommand);
            }
        }

        public System.Windows.Input.ICommand PastSaleApplyCommand
        {
            get
            {
                return new RelayCommand(OnPastSaleApplyCommand);
            }
        }

        public System.Windows.Input.ICommand PastSaleApplyManageCommand
        {
            get
            {
                return new RelayCommand(OnPastSaleApplyManageCommand);
            }
        }

        public System.Windows.Input.ICommand PickGoodCommand
        {
            get
            {
                return new RelayCommand(OnPickGoodCommand);
            }
        }

        public System.Windows.Input.ICommand RefundGoodCommand
        {
            get
            {
                return new RelayCommand(OnRefundGoodCommand);
            }
        }

        public System.Windows.Input.ICommand ReprintReceiptCommand
        {
            get
            {
                return new RelayCommand(OnReprintReceiptCommand);
            }
        }

        public System.Windows.Input.ICommand GoodSaleDetailCommand
        {
            get
            {
                return new RelayCommand(OnGoodSaleDetailCommand);
            }
        }

        public System.Windows.Input.ICommand PullMoneyCommand
        {
            get
            {
                return new RelayCommand(OnPullMoneyCommand);
            }
        }

        public System.Windows.Input.ICommand DoubleScreenCommand
        {
            get
            {
                return new RelayCommand(OnDoubleScreenCommand);
            }
        }

        public System.Windows.Input.ICommand SalesStatusCommand
        {
            get
            {
                return new RelayCommand(OnSalesStatusCommand);
            }
        }

        public System.Windows.Input.ICommand ReservedSeatCommand
        {
            get
            {
                return new RelayCommand(OnReservedSeatCommand);
            }
        }

        public System.Windows.Input.ICommand BingEmployeeCardCommand
        {
            get
            {
                return new RelayCommand(OnBingEmployeeCardCommand);
            }
        }

        public System.Windows.Input.ICommand BookingSeatCommand
        {
            get
            {
                return new RelayCommand(OnBookingSeatCommand);
            }
        }

        public System.Windows.Input.ICommand GiftCouponCommand
        {
            get
            {
                return new RelayCommand(OnGiftCouponCommand);
            }
        }

        /// <summary>
        /// No authorization check here, because the gift coupon screen asks for its _AUTH code only
        /// when a coupon is confirmed. Creating GiftCouponViewModel immediately starts loading the
        /// activity list in the background.
        /// </summary>
        private void OnGiftCouponCommand()
        {
            var view = new GiftCouponView();
            view.DataContext = new GiftCouponViewModel();
            Global.Container.GetExportedValue<IMainModule>().SetWholeView(view);
        }

        /// <summary>
        /// Authorization comes first. On refusal no view is created and the current view stays on
        /// screen.
        /// </summary>
        private void OnBingEmployeeCardCommand()
        {
            var authResult = Global.Container.GetExportedValue<ILoginModule>().CheckAuthorization("POS_OTHERS_BINDING_EMPLOYEE_CARD_AUTH");
            if (!authResult)
            {
                return;
            }

            var view = new BindEmployeeCardView();
            view.DataContext = new BindEmployeeCardViewModel();
            Global.Container.GetExportedValue<IMainModule>().SetWholeView(view);
        }

        private void OnDoubleScreenCommand()
        {
            Global.Container.GetExportedValue<IDoubleScreenModule>().ShowDoubleScreenView();
        }

        /// <summary>
        /// Same order as employee card binding: the POS_OTHERS_PULL_MONEY_AUTH check must pass
        /// before the view and its view model are built.
        /// </summary>
        private void OnPullMoneyCommand()
        {
            var authResult = Global.Container.GetExportedValue<ILoginModule>().CheckAuthorization("POS_OTHERS_PULL_MONEY_AUTH");
            if (!authResult)
            {
                return;
            }

            var view = new PullMoneyView();
            view.DataContext = new PullMoneyViewModel();
            Global.Container.GetExportedValue<IMainModule>().SetWholeView(view);
        }

        /// <summary>
        /// The goods module returns the view typed as object, and it goes straight to SetWholeView.
        /// This command's menu entry is hidden by IsShowGoodSaleDetail.
        /// </summary>
        private void OnGoodSaleDetailCommand()
        {
            object view = Global.Container.GetExportedValue<IGoodModule>().GoodSaleInfoView();
            Global.Container.GetExportedValue<IMainModule>().SetWholeView(view);
        }

        private void OnReprintReceiptCommand()
        {
            object view = Global.Container.GetExportedValue<IGoodModule>().GetReprintReceiptView();
            Global.Container.GetExportedValue<IMainModule>().SetWholeView(view);
        }

        private void OnRefundGoodCommand()
        {
            // Refunding goods needs this _AUTH check in addition to the POS_OTHERS_GOODS_REFUND
            // right that shows the entry.
            var authResult = Global.Container.GetExportedValue<ILoginModule>().CheckAuthorization("POS_OTHERS_GOODS_REFUND_AUTH");
            if (!authResult)
            {
                return;
            }

            var view = Global.Container.GetExportedValue<IGoodModule>().GetRefundGoodView();
            Global.Container.GetExportedValue<IMainModule>().SetWholeView(view);
        }

        private void OnPickGoodCommand()
        {
            var view = Global.Container.GetExportedValue<IGoodModule>().GetPickGoodView();
            Global.Container.GetExportedValue<IMainModule>().SetWholeView(view);
        }

        private void OnPastSaleApplyManageCommand()
        {
            var view = Global.Container.GetExportedValue<ITicketModule>().GetPastSaleApplyManageView();
            Global.Container.GetExportedValue<IMainModule>().SetWholeView(view);
        }

        private void OnPastSaleApplyCommand()
        {
            var view = Global.Container.GetExportedValue<ITicketModule>().GetPastSaleApplyView();
            Global.Container.GetExportedValue<IMainModule>().SetWholeView(view);
        }

        /// <summary>
        /// Opened by the more module itself rather than passed to SetWholeView.
        /// </summary>
        private void OnSalesStatusCommand()
        {
            Global.Container.GetExportedValue<IMoreModule>().ShowSalesStatusView();
        }

        private void OnReservedSeatCommand()
        {
            var view = Global.Container.GetExportedValue<ITicketModule>().GetQueryReservedSeatView();
            Global.Container.GetExportedValue<IMainModule>().SetWholeView(view);
        }

        private void OnBookingSeatCommand()
        {
            var view = Global.Container.GetExportedValue<ITicketModule>().GetQueryBookingSeatView();
            Global.Container.GetExportedValue<IMainModule>().SetWholeView(view);
        }

        private void OnVerifyTicketCommand()
        {
            var view = Global.Container.GetExportedValue<ITicketModule>().GetVerifyTicketView();
            Global.Container.GetExportedValue<IMainModule>().SetWholeView(view);
        }

        private void OnRefundTicketApplyCommand()
        {
            var view = Global.Container.GetExportedValue<ITicketModule>().GetRefundTicketApplyView();
            Global.Container.GetExportedValue<IMainModule>().SetWholeView(view);
        }

        private void OnRefundTicketCommand()
        {
            // Only the refund ticket command among the ticket entries asks for an extra
            // authorization before its view is requested.
            var authResult = Global.Container.GetExportedValue<ILoginModule>().CheckAuthorization("POS_OTHERS_TICKET_REFUND_AUTH");
            if (!authResult)
            {
                return;
            }

            var view = Global.Container.GetExportedValue<ITicketModule>().GetRefundTicketView(null);
            Global.Container.GetExportedValue<IMainModule>().SetWholeView(view);
        }

        private void OnPickTicketCommand()
        {
            var view = Global.Container.GetExportedValue<ITicketModule>().GetPickTicketView(false, null);
            Global.Container.GetExportedValue<IMainModule>().SetWholeView(view);
        }

        /// <summary>
        /// The only visibility flag with change notification. The others are plain auto-properties
        /// set once in the constructor, so setting them later raises no PropertyChanged.
        /// </summary>
        private bool _isShowDoubleScreenButton;
        public bool IsShowDoubleScreenButton
        {
            get
            {
                return _isShowDoubleScreenButton;
            }
            set
            {
                if (_isShowDoubleScreenButton != value)
                {
                    _isShowDoubleScreenButton = value;
                    RaisePropertyChanged(() => IsShowDoubleScreenButton);
                }
            }
        }

        public bool IsShowPickTicket { get; set; }

        public bool IsShowVerifyTicket { get; set; }

        public bool IsShowRefundTicket { get; set; }

        public bool IsShowPastSaleApply { get; set; }

        public bool IsShowPickGood { get; set; }

        public bool IsShowRefundGood { get; set; }

        public bool IsShowReprintReceipt { get; set; }

        public bool IsShowGoodSaleDetail { get; set; }

        public bool IsShowRefundTicketApply { get; set; }

        public bool IsPastSaleApplyManage { get; set; }

        public bool IsShowPullMoney { get; set; }

        public bool IsShowDoubleScreen { get; set; }

        public bool IsShowBingEmployeeCard { get; set; }

        public bool IsShowGiftCoupon { get; set; }
    }
}
