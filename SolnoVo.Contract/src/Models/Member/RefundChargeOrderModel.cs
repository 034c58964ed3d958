/*
 * Request to refund a recharge order: order id and card number, refund amount, reason, token, the
 * IsReturnBack flag, and the payment ways involved.
 */
using System.Collections.Generic;

using SolnoVo.Contract.Models.Pay;

namespace SolnoVo.Contract.Models.Member
{
    public class RefundChargeOrderModel
    {
        public string OrderId { get; set; }
        public string CardNo { get; set; }
        public decimal RefundAmount { get; set; }
        public string Reason { get; set; }
        public string Token { get; set; }
        public bool IsReturnBack { get; set; }
        public List<PaymentWayModel> PaymentWays { get; set; }
    }
}
