/*
 * Reverses one earlier recharge on a card. The base gets a null card, and Card is assigned only
 * after Records exists. Whenever the card changes, OnCardChanged clears the list and loads the
 * first 50 recharge records in the background, keeping only those not yet refunded. Choosing a
 * record pre-fills its full amount. Confirm submits the refund either back by the original route
 * or through the chosen payment way, and asks the service to confirm when the order is not already
 * final. It then re-reads the card and opens the success view on the UI thread.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Infrastructure.Helper;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Member.ViewModel
{
    /// <summary>
    /// 退充值:选一笔未退的充值记录,原路退回或按支付方式退款
    /// </summary>
    public class RefundChargeViewModel : CardOperationViewModel
    {
        private RechargeRecordModel _selectedRecord;
        private decimal _refundAmount;
        private string _reason;
        /// <summary>
        /// Starts as an original-route refund, which needs no payment way.
        /// </summary>
        private bool _isReturnBack = true;

        public RefundChargeViewModel(CardInfoModel card) : base(null, false, true)
        {
            Records = new ObservableCollection<RechargeRecordModel>();
            Card = card;
        }

        public ObservableCollection<RechargeRecordModel> Records { get; private set; }

        public RechargeRecordModel SelectedRecord
        {
            get { return _selectedRecord; }
            set
            {
                if (Set(() => SelectedRecord, ref _selectedRecord, value))
                {
                    // Picking a record pre-fills a full refund of it. Clearing the selection sets
                    // 0, which CheckCanPay rejects.
                    RefundAmount = value == null ? 0 : value.RechargeAmount;
                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }

        public decimal RefundAmount
        {
            get { return _refundAmount; }
            set
            {
                if (Set(() => RefundAmount, ref _refundAmount, value))
                {
                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }

        public string Reason
        {
            get { return _reason; }
            set { Set(() => Reason, ref _reason, value); }
        }

        /// <summary>
        /// 原路退回;否则按选中的支付方式退款
        /// </summary>
        public bool IsReturnBack
        {
            get { return _isReturnBack; }
            set
            {
                if (Set(() => IsReturnBack, ref _isReturnBack, value))
                {
                    RaisePropertyChanged(() => IsConfirmEnabled);
                }
            }
        }

        protected override void OnCardChanged()
        {
            // Returns early if this runs before the constructor has created Records.
            if (Records == null) return;
            // The list and selection are cleared at once on the calling thread, so records from
            // the previous card can't be picked while the new ones load.
            Records.Clear();
            SelectedRecord = null;
            var card = Card;
            if (card == null) return;
            this.RunBusy(() =>
            {
                PageModel page;
                // Only page 1, of size 50, is requested, and page is not read. Recharges beyond
                // that first page are not listed.
                var records = _dataService.GetRechargeRecords(card.CardNo, 1, 50, out page);
                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                {
                    // Records is bound to the view, so items are added on the UI thread. Records
                    // already marked as refunded are left out.
                    if (records != null) Records.AddRange(records.Where(r => !r.RefundFlag));
                }));
            });
        }

        protected override bool CheckCanPay()
        {
            // The amount must be above 0 and no more than the record: a 200 recharge allows
            // anything from 0.01 to 200. A payment way is required only when the money is not
            // returned by the original route.
            return Card != null && _selectedRecord != null && HasPassword
                && _refundAmount > 0 && _refundAmount <= _selectedRecord.RechargeAmount
                && (_isReturnBack || Payment.SelectedPaymentWay != null);
        }

        protected override void Confirm()
        {
            var card = Card;
            var password = Password;
            // PaymentWays is null for an original-route refund. Otherwise it is built for the
            // refund amount on the calling thread.
            var order = new RefundChargeOrderModel
            {
                OrderId = _selectedRecord.OrderId,
                CardNo = card.CardNo,
                RefundAmount = _refundAmount,
                Reason = _reason,
                IsReturnBack = _isReturnBack,
                PaymentWays = _isReturnBack ? null : Payment.CreatePaymentWays(_refundAmount)
            };
            this.RunBusy(() =>
            {
                order.Token = GetToken(card.CardNo, password);
                var result = _dataService.SubmitRefundRechargeOrder(CardOrderPayment.NewOutId(), order);
                if (result == null) return;
                // ORDER_SUCCESS or REFUND_SUCCESS counts as done. Any other status triggers a
                // confirm call, and any answer other than SUCCESS shows a message and stops before
                // navigation.
                if (result.OrderStatus != OrderStatus.ORDER_SUCCESS && result.OrderStatus != OrderStatus.REFUND_SUCCESS)
                {
                    var confirm = _dataService.ConfirmRefundChargeOrder(result.OrderId);
                    if (confirm == null || confirm.OrderProcessType != CardOrderResultModel.SUCCESS)
                    {
                        LantatoDialog.ShowMessage("退充值未完成".ToResourceString());
                        return;
                    }
                }
                // If the re-read returns null, the card from before the refund is used, so the
                // success view still gets a type, balance and expiry.
                var refreshed = _dataService.GetCard(card.CardNo) ?? card;
                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                    Container.GetExportedValue<IMemberModule>().GoRefundChargeSuccessView(order.RefundAmount, card.CardNo,
                        refreshed.CardTypeName, refreshed.Balance, refreshed.ExpireDate)));
            });
        }
    }
}
