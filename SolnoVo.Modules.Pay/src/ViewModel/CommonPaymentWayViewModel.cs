/*
 * Dialog state for entering an amount no larger than what is owed. Confirm copies PayMoney into
 * ConfirmPayMoney and closes; Cancel closes without touching it, so it stays 0. The enable rule
 * and the confirm action are virtual, letting a derived class replace either.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Infrastructure.LantatoViewModel;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// 银行卡等只录金额的支付:确认后ConfirmPayMoney大于0
    /// </summary>
    public class CommonPaymentWayViewModel : LantatoViewModelBase
    {
        private decimal _payMoney;

        public decimal ReceivableMoney { get; set; }

        public decimal PayMoney
        {
            get { return _payMoney; }
            set { Set(() => PayMoney, ref _payMoney, value); }
        }

        public string PaymentMethodName { get; set; }
        public string PaymentMethodCode { get; set; }

        /// <summary>
        /// 确认的支付金额,0为取消
        /// </summary>
        public decimal ConfirmPayMoney { get; protected set; }

        public ICommand ConfirmCommand
        {
            get { return new RelayCommand(OnConfirmCommand, OnCanConfirmCommand); }
        }

        public ICommand CancelCommand
        {
            get { return new RelayCommand(CloseWindow); }
        }

        protected virtual bool OnCanConfirmCommand()
        {
            // With ReceivableMoney 100, an amount of 100 passes but 0 and 100.01 fail.
            return PayMoney > 0 && PayMoney <= ReceivableMoney;
        }

        protected virtual void OnConfirmCommand()
        {
            ConfirmPayMoney = PayMoney;
            CloseWindow();
        }
    }
}
