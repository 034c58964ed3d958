/*
 * Result of opening a card: amount paid, card number and type as text, benefit card flag, expiry,
 * holder name, phone and whether it is verified, ID number, balance, benefit tickets, renewal
 * option and fee, validity months, activity name, gift message and policy.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class OpenCardResultModel
    {
        public decimal PayAmount { get; set; }
        public string CardNo { get; set; }
        public string CardType { get; set; }
        public bool IsBenefitCard { get; set; }
        public string ExpireDate { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public bool IsPhoneVerified { get; set; }
        public string IdNo { get; set; }
        public decimal Balance { get; set; }
        public int UsefulBenTickets { get; set; }
        public bool CanRenew { get; set; }
        public decimal RenewalFee { get; set; }
        public int RechargeExpireMonth { get; set; }
        public string ActivityName { get; set; }
        public string GiftMessage { get; set; }
        public string CardPolicy { get; set; }
    }
}
