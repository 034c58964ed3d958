/*
 * Base for screens that act on one member card. It holds the card and its password, an optional
 * CardOrderPayment, and the read-card, confirm and back commands. Changing the card, the password
 * or any payment property re-raises IsConfirmEnabled. Subclasses supply Confirm and, when needed,
 * OnCardChanged, and use GetToken to turn a card number and password into the token their orders
 * carry.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Infrastructure.LantatoViewModel;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Member.ViewModel
{
    /// <summary>
    /// 对一张会员卡的操作(退充值、激活、合卡、换卡、退卡、改资料):卡来自管理界面或读卡,
    /// 需要时输入卡密码换取Token,需要收款时选支付方式
    /// </summary>
    public abstract class CardOperationViewModel : PayableViewModel
    {
        /// <summary>
        /// Protected so that subclasses submit their orders through the same service.
        /// </summary>
        protected readonly IDataService _dataService = Container.GetExportedValue<IDataService>();
        private readonly bool _isWindow;
        private CardInfoModel _card;
        private string _password;

        protected CardOperationViewModel(CardInfoModel card, bool isWindow, bool hasPayment)
        {
            _isWindow = isWindow;
            if (hasPayment)
            {
                Payment = new CardOrderPayment();
                // Any payment change, such as picking another payment way, re-raises
                // IsConfirmEnabled.
                Payment.PropertyChanged += (sender, e) => RaisePropertyChanged(() => IsConfirmEnabled);
            }
            if (card != null)
            {
                // Assigned through the property so OnCardChanged runs; that virtual call reaches a
                // subclass override before the subclass constructor body runs.
                Card = card;
            }
        }

        public CardOrderPayment Payment { get; private set; }

        public CardInfoModel Card
        {
            get { return _card; }
            set
            {
                if (Set(() => Card, ref _card, value))
                {
                    OnCardChanged();
                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }

        /// <summary>
        /// 会员卡密码
        /// </summary>
        public string Password
        {
            get { return _password; }
            set
            {
                if (Set(() => Password, ref _password, value))
                {
                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }

        public ICommand ReadCardCommand { get { return new RelayCommand(() => Card = Container.GetExportedValue<IMemberModule>().GetCardInfo(true)); } }
        public ICommand ConfirmCommand { get { return new RelayCommand(Confirm, () => IsConfirmEnabled); } }
        public ICommand BackCommand { get { return new RelayCommand(Back); } }

        protected virtual void OnCardChanged()
        {
        }

        protected abstract void Confirm();

        protected bool HasPassword
        {
            get { return !string.IsNullOrWhiteSpace(_password); }
        }

        /// <summary>
        /// 校验卡密码,返回操作用的Token
        /// </summary>
        protected string GetToken(string cardNo, string password)
        {
            var result = _dataService.ValidatePassword(password, cardNo, null, null);
            // A null validation result yields a null token, which callers still place into their
            // orders.
            return result == null ? null : result.Token;
        }

        private void Back()
        {
            // A window-hosted screen closes itself; otherwise the main module goes back a page.
            if (_isWindow)
                CloseWindow();
            else
                Container.GetExportedValue<IMainModule>().GoBackView();
        }
    }
}
