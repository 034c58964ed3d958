/*
 * Card refund request: card number, card amount and cost amount to refund, total refund amount,
 * reason, token and destroy fee.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class RefundCardOrderModel
    {
        public string CardNo { get; set; }
        public decimal RefundCardAmount { get; set; }
        public decimal RefundCostAmount { get; set; }
        public decimal RefundAmount { get; set; }
        public string Reason { get; set; }
        public string Token { get; set; }
        public decimal DestroyFee { get; set; }
    }
}
