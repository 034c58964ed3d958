/*
 * Holds the values shown after a card is opened and offers navigation back to the member views.
 * The constructor copies each argument into its backing field. The Phone and IDNo getters mask
 * their stored values with 'x' through StringHelper.CoverWithChar. The two commands forward to
 * IMemberModule, which is resolved from Container when the instance is created.
 */
namespace SolnoVo.Modules.Member.ViewModel
{
    using static SolnoVo.Contract.Global;
    using SolnoVo.Contract.Interface.Modules;
    using SolnoVo.Infrastructure.Helper;
    using SolnoVo.Infrastructure.LantatoViewModel;
    using GalaSoft.MvvmLight.CommandWpf;
    using System.Windows.Input;

    public class OpenCardSuccessViewModel : LantatoViewModelBase
    {
        private decimal _payAmount;
        private string _cardNo;
        private string _name;
        private string _cardType;
        private string _phone;
        private string _expireDate;
        private string _idNo;
        private decimal _balance;
        /// <summary>
        /// Both modules are resolved from Container as field initializers, which run before the
        /// constructor body.
        /// </summary>
        private IMainModule _mainModule = Container.GetExportedValue<IMainModule>();
        private IMemberModule _memberModule = Container.GetExportedValue<IMemberModule>();

        public OpenCardSuccessViewModel(string cardNo, string name, string cardType, string phone, string expireDate, decimal balance,string idNo, decimal payAmout)
        {
            _cardNo = cardNo;
            _name = name;
            _cardType = cardType;
            _phone = phone;
            _expireDate = expireDate;
            _balance = balance;
            _idNo = idNo;
            _payAmount = payAmout;
        }
        public decimal PayAmount
        {
            get { return _payAmount; }
            set
            {
                Set(() => PayAmount, ref _payAmount, value);
            }
        }
        public string CardNo
        {
            get { return _cardNo; }
            set
            {
                Set(() => CardNo, ref _cardNo, value);
            }
        }
        public string Name
        {
            get { return _name; }
            set
            {
                Set(() => Name, ref _name, value);
            }
        }
        public string CardType
        {
            get { return _cardType; }
            set
            {
                Set(() => CardType, ref _cardType, value);
            }
        }
        public string Phone
        {
            // Masking applies only when the value is read, with arguments 3 and 4; the field keeps
            // the unmasked phone.
            get { return StringHelper.CoverWithChar(_phone, 3, 4, 'x'); }
            set { Set(() => Phone, ref _phone, value); }
        }
        public string ExpireDate
        {
            get { return _expireDate; }
            set
            {
                Set(() => ExpireDate, ref _expireDate, value);
            }
        }
        public string IDNo
        {
            // The ID number is masked the same way, with arguments 5 and 9.
            get { return StringHelper.CoverWithChar(_idNo, 5, 9, 'x'); }
            set
            {
                Set(() => IDNo, ref _idNo, value);
            }
        }
        public decimal Balance
        {
            get { return _balance; }
            set
            {
                Set(() => Balance, ref _balance, value);
            }
        }

        /// <summary>
        /// Each read creates a new RelayCommand. It is built without a CanExecute delegate, so the
        /// command is always enabled.
        /// </summary>
        public ICommand GoMemberHomeCommand
        {
            get
            { return new RelayCommand(GoMemberHome); }
        }
        public ICommand GoOpenCardCommand
        {
            get
            { return new RelayCommand(GoOpenCardView); }
        }
        /// <summary>
        /// Navigation is delegated entirely to the member module; this view model keeps no state
        /// about the move.
        /// </summary>
        private void GoMemberHome()
        {
            _memberModule.GoMemberView();
        }
        private void GoOpenCardView()
        {
            _memberModule.GoOpenCardView();
        }
    }
}
