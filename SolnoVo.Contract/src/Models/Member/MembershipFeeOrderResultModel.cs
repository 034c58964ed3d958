/*
 * Membership fee order result: channel, order and cinema identifiers, order status, pay code and
 * an effective date.
 */
using SolnoVo.Contract.Models.Pay;

namespace SolnoVo.Contract.Models.Member
{
    public class MembershipFeeOrderResultModel
    {
        public string ChannelCode { get; set; }
        public string OrderId { get; set; }
        public string CinemaLinkId { get; set; }
        public OrderStatus OrderStatus { get; set; }
        public string PayCode { get; set; }
        public string EffectiveDate { get; set; }
    }
}
