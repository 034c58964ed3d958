/*
 * Print setting for one bill type: whether to print, and the print count.
 */
namespace SolnoVo.Contract.Models.Basic
{
    public class PrintSetModel
    {
        public PrintBillType BillType { get; set; }
        public bool IsPrintFlag { get; set; }
        public int PrintCount { get; set; }
    }
}
