/*
 * Holds the member payment ways and the chosen one for card orders, turns an amount into the
 * payment list an order submits, and decides whether a submitted order has finished. Callers
 * create a new out id, submit the order with the CreatePaymentWays list, then pass the returned
 * status to WaitForPayment. Only an INIT status opens the pay module's QR code view for that
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Pay;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Member.ViewModel
{
    /// <summary>
    /// 会员卡订单(开卡、充值、换卡、退卡)的付款方式与付款:下单后未立即成功的订单交给支付模块等待支付结果
    /// </summary>
    public class CardOrderPayment : ObservableObject
    {
        /// <summary>
        /// 会员支付方式组
        /// </summary>
        private const int MEMBER_PAYMENT_GROUP = 3;

        /// <summary>
        /// 支付模块的订单类型:充值
        /// </summary>
        private const int CARD_ORDER_CATEGORY = 4;

        private PaymentWayModel _selectedPaymentWay;

        public CardOrderPayment()
        {
            // A null group from the service becomes an empty list. The first way is preselected,
            // or null when there are none.
            PaymentWays = Container.GetExportedValue<IDataService>().GetPaymentMethodGroup(MEMBER_PAYMENT_GROUP) ?? new List<PaymentWayModel>();
            SelectedPaymentWay = PaymentWays.FirstOrDefault();
        }

        public List<PaymentWayModel> PaymentWays { get; private set; }

        public PaymentWayModel SelectedPaymentWay
        {
            get { return _selectedPaymentWay; }
            set { Set(() => SelectedPaymentWay, ref _selectedPaymentWay, value); }
        }

        /// <summary>
        /// 新的外部订单号
        /// </summary>
        public static string NewOutId()
        {
            // Format N gives 32 hex digits with no hyphens.
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// 用选中的支付方式付amount;没有金额时不付款
        /// </summary>
        public List<PaymentWayModel> CreatePaymentWays(decimal amount)
        {
            // For example, amount 50 with a way selected gives one entry paying 50 by that way;
            // amount 0, or no way selected, gives an empty list.
            if (amount <= 0 || _selectedPaymentWay == null)
            {
                return new List<PaymentWayModel>();
            }
            return new List<PaymentWayModel>
            {
                new PaymentWayModel
                {
                    PaymentMethodCode = _selectedPaymentWay.PaymentMethodCode,
                    PaymentMethodName = _selectedPaymentWay.PaymentMethodName,
                    PaymentConfigId = _selectedPaymentWay.PaymentConfigId,
                    PayAmount = amount
                }
            };
        }

        /// <summary>
        /// 订单成功返回true;未完成的订单(扫码等)由支付模块等待结果,type 1 售卡,2 充值
        /// </summary>
        public bool WaitForPayment(OrderStatus status, string orderId, string outId, string payCode, decimal amount, int type, out CardOrderResultModel cardOrderResult)
        {
            cardOrderResult = null;
            // Success returns true with cardOrderResult left null; any status other than INIT
            // counts as failure.
            if (status == OrderStatus.ORDER_SUCCESS)
            {
                return true;
            }
            if (status != OrderStatus.INIT)
            {
                return false;
            }
            var name = _selectedPaymentWay == null ? string.Empty : _selectedPaymentWay.PaymentMethodName;
            // Only a return value of 1 from the pay module counts as paid. The payment name shown
            // is empty when no way is selected.
            return Container.GetExportedValue<IPayModule>().ShowCardOrderQrCodeView(orderId, outId, CARD_ORDER_CATEGORY, payCode, amount, name, out cardOrderResult, null, type) == 1;
        }
    }
}
