/*
 * Declares an empty class with no members in the printer order namespace.
 */
using System.Printing;
using System.ComponentModel.Composition;
using System.Windows;

namespace SolnoVo.Modules.PrinterService.Printer.Order
{
    public class CodeHelper
    {
    }
}
