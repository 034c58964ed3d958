/*
 * One payment log entry: card and paid amounts, trade time as text, refunded amount and cinema.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class PayLogModel
    {
        public decimal CardAmount { get; set; }
        public decimal PayAmount { get; set; }
        public string TradeTime { get; set; }
        public decimal RefundAmount { get; set; }
        public string CinemaName { get; set; }
    }
}
