/*
 * Card recharge result: order id, card number, effective date, card amount, remaining benefit
 * tickets, channel and cinema identifiers, order status and pay code.
 */
using SolnoVo.Contract.Models.Pay;

namespace SolnoVo.Contract.Models.Member
{
    public class CardRechargeResultModel
    {
        public string OrderId { get; set; }
        public string CardNo { get; set; }
        public string EffctiveDate { get; set; }
        public decimal CardAmount { get; set; }
        public int UsefulBenTickets { get; set; }
        public string ChannelCode { get; set; }
        public string CinemaLinkId { get; set; }
        public OrderStatus OrderStatus { get; set; }
        public string PayCode { get; set; }
    }
}
