/*
 * Transfer order between an old and a new card: outer order id, order and paid amounts, and for
 * each card its number, token and amount, plus a remark.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class TransferCardOrderModel
    {
        public string OutOrderId { get; set; }
        public decimal OrderAmount { get; set; }
        public decimal PayAmount { get; set; }
        public string OldCardNo { get; set; }
        public string OldCardToken { get; set; }
        public decimal OldCardAmount { get; set; }
        public string NewCardNo { get; set; }
        public string NewCardToken { get; set; }
        public decimal NewCardAmount { get; set; }
        public string Remark { get; set; }
    }
}
