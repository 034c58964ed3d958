/*
 * Result of a POS refund: a success flag and a message.
 */
namespace SolnoVo.Contract.Models.Pos
{
    public class PosRefundResultModel
    {
        public bool IsSuccess { get; set; }

        public string Message { get; set; }
    }
}
