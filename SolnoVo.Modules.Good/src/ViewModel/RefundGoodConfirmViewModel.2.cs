/*
 * Backs the refund confirmation dialog: it holds the payment ways handed in by the caller, and
 * confirming sets Result to true before closing, so a caller reading Result afterwards sees false
 * if the window closed any other way.
 */
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using System.Collections.Generic;
using System.Windows.Input;

namespace SolnoVo.Modules.Good.ViewModel
{
    class RefundGoodConfirmViewModel:LantatoViewModelBase
    {
        #region 属性

        public bool Result { set; get; }

        public List<PaymentWayModel> PaymentWays { set; get; }


        /// <summary>
        /// 确认退货
        /// </summary>
        public ICommand ConfirmRefundCommand
        {
            get
            {
                return new RelayCommand(OnConfirmRefundCommand);
            }
        }



        #endregion


        #region 事件
        /// <summary>
        /// 确认退货
        /// </summary>
        private void OnConfirmRefundCommand()
        {
            // Set before CloseWindow so the flag is in place when the dialog is gone.
            Result = true;
            CloseWindow();
        }
 

        #endregion
    }
}
