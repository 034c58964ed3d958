/*
 * Dialog state for a cash payment where the entered amount can exceed what is owed. ChangeMoney
 * and ConfirmPayMoney are derived from PayMoney and ReceivableMoney, and the PayMoney setter
 * re-raises ChangeMoney. On Confirm, an amount short of ReceivableMoney, or a missing
 * PaymentViewModel, just closes with Result true; a covering amount submits the order through
 * PaymentViewModel on a background task and sets IsPayed from its outcome.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.LantatoViewModel;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// 现金支付:输入实收金额,算出找零;实收够付剩余金额时直接下单
    /// </summary>
    public class CashPaymentWayViewModel : LantatoViewModelBase
    {
        private decimal _payMoney;

        public decimal ReceivableMoney { get; set; }

        /// <summary>
        /// 实收金额
        /// </summary>
        public decimal PayMoney
        {
            get { return _payMoney; }
            set
            {
                Set(() => PayMoney, ref _payMoney, value);
                // ChangeMoney has no setter, so it is re-raised here; a later change to
                // ReceivableMoney alone does not raise it.
                RaisePropertyChanged(() => ChangeMoney);
            }
        }

        public string PaymentMethodName { get; set; }
        public string PaymentMethodCode { get; set; }
        public PaymentViewModel PaymentViewModel { get; set; }
        public PaymentWayModel PaymentWayModel { get; set; }

        /// <summary>
        /// 找零
        /// </summary>
        public decimal ChangeMoney
        {
            // For example, ReceivableMoney 45 and PayMoney 50 give 5; PayMoney 40 gives 0, never a
            // negative value.
            get { return PayMoney > ReceivableMoney ? PayMoney - ReceivableMoney : 0; }
        }

        /// <summary>
        /// 计入支付的金额,不超过应收
        /// </summary>
        public decimal ConfirmPayMoney
        {
            // With ReceivableMoney 45, PayMoney 50 yields 45 and PayMoney 40 yields 40, so the
            // excess is counted as change, not payment.
            get { return PayMoney > ReceivableMoney ? ReceivableMoney : PayMoney; }
        }

        public bool Result { get; private set; }

        /// <summary>
        /// 对话框已自行下单成功
        /// </summary>
        public bool IsPayed { get; private set; }

        public ICommand ConfirmCommand
        {
            // CanExecute also checks IsBusy, so Confirm is disabled while a submission runs.
            get { return new RelayCommand(OnConfirmCommand, () => PayMoney > 0 && !IsBusy); }
        }

        public ICommand CancelCommand
        {
            get { return new RelayCommand(CloseWindow); }
        }

        private void OnConfirmCommand()
        {
            // A payment that does not cover the rest is only recorded by the checkout.
            if (ConfirmPayMoney < ReceivableMoney || PaymentViewModel == null)
            {
                Result = true;
                CloseWindow();
                return;
            }
            // From here ConfirmPayMoney equals ReceivableMoney, so this single cash payment
            // settles the whole amount.
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Set before SubmitOrder so the checkout already holds this change amount when
                    // the order is placed.
                    PaymentViewModel.ChangeMoney = ChangeMoney;
                    IsPayed = PaymentViewModel.SubmitOrder(new List<PaymentWayModel>
                    {
                        new PaymentWayModel
                        {
                            PaymentMethodCode = PaymentMethodCode,
                            PaymentMethodName = PaymentMethodName,
                            PaymentConfigId = PaymentWayModel == null ? null : PaymentWayModel.PaymentConfigId,
                            PayAmount = ConfirmPayMoney
                        }
                    }, PaymentViewModel.PromoCalculateModel);
                    // If SubmitOrder returns false the window stays open with Result false, and
                    // the user can confirm again once IsBusy clears.
                    if (IsPayed)
                    {
                        CloseWindow();
                    }
                }
                catch (ApiException ex)
                {
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }
    }
}
