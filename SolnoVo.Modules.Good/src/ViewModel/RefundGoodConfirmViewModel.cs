/*
 * Backs the refund confirmation dialog: the opener fills PaymentWays for display, shows the dialog
 * and reads Result once it returns.
 */
using System;
using System.Windows.Input;
using System.Collections.Generic;
using SolnoVo.Contract;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Infrastructure.Helper;
namespace SolnoVo.Modules.Good.ViewModel
{
    internal class RefundGoodConfirmViewModel : LantatoViewModelBase
    {
        public ICommand ConfirmRefundCommand
        {
            get
            {
                return new RelayCommand(OnConfirmRefundCommand);
            }
        }

        private void OnConfirmRefundCommand()
        {
            this.Result = true;
            this.CloseWindow();
        }

        /// <summary>
        /// Stays false unless the confirm command ran, so closing the dialog any other way cancels
        /// the refund.
        /// </summary>
        public Boolean Result
        {
            get;
            set;
        }

        public List<PaymentWayModel> PaymentWays
        {
            get;
            set;
        }
    }
}
