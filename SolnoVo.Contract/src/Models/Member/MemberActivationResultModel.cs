/*
 * Result of a member activation: the card number, type and policy, the balance, the count of
 * usable tickets, the membership fee, the expiry date as a string and the pay amount.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class MemberActivationResultModel
    {
        public string CardNo { get; set; }
        public CardTypeEnum CardType { get; set; }
        public string CardTypeName { get; set; }
        public string CardPolicy { get; set; }
        public decimal Balance { get; set; }
        public int UsefulBenTickets { get; set; }
        public decimal MembershipFee { get; set; }
        public string ExpireDate { get; set; }
        public decimal PayAmount { get; set; }
    }
}
