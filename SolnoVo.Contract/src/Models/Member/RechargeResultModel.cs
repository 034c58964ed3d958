/*
 * Recharge result: card type and its name, card number, recharged amount, balance, benefit
 * tickets, renewal fee, validity months, expiry date, activity name and gift message.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class RechargeResultModel
    {
        public CardTypeEnum CardType { get; set; }
        public string CardTypeName { get; set; }
        public string CardNo { get; set; }
        public decimal RechargeAmount { get; set; }
        public decimal Balance { get; set; }
        public int UsefulBenTickets { get; set; }
        public decimal RenewalFee { get; set; }
        public int RechargeExpireMonth { get; set; }
        public string ExpireDate { get; set; }
        public string ActivityName { get; set; }
        public string GiftMessage { get; set; }
    }
}
