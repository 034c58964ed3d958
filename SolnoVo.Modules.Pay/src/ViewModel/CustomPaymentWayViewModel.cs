/*
 * Dialog state for choosing one custom payment method from a caller-supplied list and entering an
 * amount. The constructor sets ReceivableMoney and prefills PayMoney with the outstanding amount.
 * Confirm needs a selection and an amount from 0 up to ReceivableMoney; it copies PayMoney to
 * ConfirmPayMoney, sets Result and closes.
 */
using System.Collections.Generic;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.LantatoViewModel;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// 自定义支付:选择自定义支付方式并录入金额(可为0)
    /// </summary>
    public class CustomPaymentWayViewModel : LantatoViewModelBase
    {
        private decimal _payMoney;
        private CustomPayModel _selectCustomPay;

        public CustomPaymentWayViewModel(decimal stayPayMoney, List<CustomPayModel> customPays)
        {
            ReceivableMoney = stayPayMoney;
            // Writing the field prefills the full outstanding amount without raising
            // PropertyChanged during construction.
            _payMoney = stayPayMoney;
            CustomPays = customPays;
        }

        public decimal ReceivableMoney { get; private set; }

        public List<CustomPayModel> CustomPays { get; private set; }

        public CustomPayModel SelectCustomPay
        {
            get { return _selectCustomPay; }
            set { Set(() => SelectCustomPay, ref _selectCustomPay, value); }
        }

        public decimal PayMoney
        {
            get { return _payMoney; }
            set { Set(() => PayMoney, ref _payMoney, value); }
        }

        public decimal ConfirmPayMoney { get; private set; }

        public bool Result { get; private set; }

        public ICommand ConfirmCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    ConfirmPayMoney = PayMoney;
                    // Result is needed because 0 is a valid confirmed amount and so cannot mark a
                    // cancel.
                    Result = true;
                    CloseWindow();
                }, () => SelectCustomPay != null && PayMoney >= 0 && PayMoney <= ReceivableMoney);
            }
        }

        public ICommand CancelCommand
        {
            get { return new RelayCommand(CloseWindow); }
        }
    }
}
