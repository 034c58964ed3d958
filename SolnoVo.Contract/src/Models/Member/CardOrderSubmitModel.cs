/*
 * Card order request with amounts, card cost and amount, a remark and a password. PolicyCode is a
 * string here, while CardSoldOrderModel uses a long.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class CardOrderSubmitModel
    {
         public decimal OrderAmount { get; set; }
        public decimal PayAmount { get; set; }
        public string PolicyCode { get; set; }
        public decimal CardCost { get; set; }
        public decimal CardAmount { get; set; }
        public string Remark { get; set; }
        public string Password { get; set; }
    }
}
