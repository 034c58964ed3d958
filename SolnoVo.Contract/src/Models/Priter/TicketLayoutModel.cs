/*
 * Places one ticket layout element: position and size, font name and size, bold and italic, a
 * value text and a PrinterElementName switch.
 */
namespace SolnoVo.Contract.Models.Priter
{
    public class TicketLayoutModel
    {
        public TicketLayoutElement Element { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public string Font { get; set; }

        public int FontSize { get; set; }

        public bool FontBold { get; set; }

        public string ElementValue { get; set; }

        public bool PrinterElementName { get; set; }

        public bool Italic { get; set; }
    }
}
