/*
 * Data for printing a third-party payment: title, order id and amount.
 */
namespace SolnoVo.Contract.Models.Priter
{
    public class ThirdPaymentPrintModel
    {
        public string Title { get; set; }
        public string OrdId { get; set; }
        public decimal Money { get; set; }
    }
}
