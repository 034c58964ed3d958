/*
 * Pairs a printer name with its PrinterType and PortType values.
 */
using SolnoVo;

namespace SolnoVo.Contract.Models.Priter
{
    public class PrinterNameModel
    {
        public string Name { get; set; }

        public PrinterType PrinterType { get; set; }

        public PortType PortType { get; set; }
    }
}
