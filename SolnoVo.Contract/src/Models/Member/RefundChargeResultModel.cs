/*
 * Recharge refund result: channel, order, refund and cinema identifiers, order status and pay
 * code.
 */
using SolnoVo.Contract.Models.Pay;

namespace SolnoVo.Contract.Models.Member
{
    public class RefundChargeResultModel
    {
        public string ChannelCode { get; set; }
        public string OrderId { get; set; }
        public string RefundId { get; set; }
        public string CinemaLinkId { get; set; }
        public OrderStatus OrderStatus { get; set; }
        public string PayCode { get; set; }
    }
}
