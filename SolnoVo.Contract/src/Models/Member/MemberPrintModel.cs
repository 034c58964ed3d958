/*
 * Gathers card and order values in one flat object: order id and refund amount and way, card
 * number, policy, type code and name, open, recharge and expiry dates, card cost and membership
 * fee, recharge amount, balance, consumption money and times, benefit tickets, points, workstation
 * name and account.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class MemberPrintModel
    {
        public string OrderId { get; set; }
        public bool IsRefund { get; set; }
        public decimal RefundMoney { get; set; }
        public string RefundWay { get; set; }

        public string CardNo { get; set; }
        public string CardPolicy { get; set; }
        public string CardType { get; set; }
        public string CardTypeName { get; set; }
        public string OpenCardDate { get; set; }
        public string RechargeDate { get; set; }
        public string ExpireDate { get; set; }
        public decimal CardCost { get; set; }
        public decimal MembershipFee { get; set; }

        public decimal RechargeMoney { get; set; }

        public decimal Balance { get; set; }
        public decimal ConsumeMoney { get; set; }
        public decimal ConsumeTimes { get; set; }
        public int UsefulBenTickets { get; set; }
        public long MemberPoints { get; set; }

        public string WorkstationName { get; set; }
        public string Account { get; set; }
    }
}
