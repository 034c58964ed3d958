/*
 * Membership fee request: card number, password, token and workstation, with the fee, order
 * amount, paid amount and a remark.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class MembershipFeeOrderModel
    {
        public string CardNo { get; set; }
        public string Remark { get; set; }
        public string Password { get; set; }

        public decimal MemebershipFee { get; set; }
        public decimal OrderAmount { get; set; }
        public decimal PayAmount { get; set; }
        public string Token { get; set; }
        public string WorkstationId { get; set; }

    }
}
