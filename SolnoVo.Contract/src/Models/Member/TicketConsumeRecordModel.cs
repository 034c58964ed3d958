/*
 * One ticket consumption record: trade time, cinema, film, show time, amount, ticket and refund
 * counts, discounted and refunded ticket counts, and booking id.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class TicketConsumeRecordModel
    {
        public string TradeTime { get; set; }
        public string Cinema { get; set; }
        public string Film { get; set; }
        public string ShowTime { get; set; }
        public decimal Amount { get; set; }
        public int TicketCount { get; set; }
        public int RefundCount { get; set; }
        public int DiscountTicketCount { get; set; }
        public int RefundTicketCount { get; set; }
        public string BookingId { get; set; }
    }
}
