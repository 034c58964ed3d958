/*
 * Backs a refund confirmation dialog. ConfirmRefundCommand sets Result to true and closes the
 * window, so the caller reads Result after the dialog closes to learn whether the refund was
 * confirmed. PaymentWays hides the POS payment method from anything that reads it.
 */
using SolnoVo.Contract;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    public class RefundTicketConfirmViewModel : LantatoViewModelBase
    {
        #region "私有字段"

        private List<PaymentWayModel> _paymentWays;

        #endregion

        #region "命令"

        public ICommand ConfirmRefundCommand
        {
            get { return new RelayCommand(this.OnConfirmRefundCommand); }
        }

        private void OnConfirmRefundCommand()
        {
            // Result is set before the window closes, so it is already true by then. If the dialog
            // is closed any other way, Result keeps its default of false.
            this.Result = true;
            CloseWindow();
        }

        #endregion

        #region "属性"

        /// <summary>
        /// 确认退票的结果
        /// </summary>
        public bool Result { get; set; }

        /// <summary>
        /// 确认退票的支付方式
        /// </summary>
        public List<PaymentWayModel> PaymentWays
        {
            get
            {
                if (_paymentWays != null)
                {
                    // The filter runs on every read and returns a new list, so the stored list
                    // keeps its POS entries. A null list is returned as null.
                    return _paymentWays.Where(x => x.PaymentMethodCode != PaymentWayCode.POS.ToString()).ToList();
                }
                return _paymentWays;
            }
            set { _paymentWays = value; }
        }

        #endregion
    }
}
