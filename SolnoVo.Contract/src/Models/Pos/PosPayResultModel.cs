/*
 * Result of a POS payment: a success flag, a message, transaction identifiers, status, payment
 * type and order id.
 */
namespace SolnoVo.Contract.Models.Pos
{
    public class PosPayResultModel
    {
        public bool IsSuccess { get; set; }

        public string Message { get; set; }

        public string UUID { get; set; }

        public string BatchId { get; set; }

        public string Trace { get; set; }

        public string Status { get; set; }

        public string PaymentType { get; set; }

        public string OrderId { get; set; }
    }
}
