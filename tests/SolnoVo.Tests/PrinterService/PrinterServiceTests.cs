/*
 * Tests three printer-service outputs without opening any port: the ticket layout built from a
 * saved layout file, the cash drawer command bytes, and the QR image for a ticket code. Private
 * printer members are reached through the reflection helper Call. The layout test writes
 * TicketLayoutConfig.xml into the working directory and deletes it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using SolnoVo.Contract.Models.Priter;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Modules.PrinterService;
using SolnoVo.Modules.PrinterService.Printer.Order;
using Xunit;

namespace SolnoVo.Tests.PrinterService
{
    [Collection("Global")]
    public class PrinterServiceTests
    {
        // Private members are read where the printers build their output, before any port is opened.
        private static object Call(object target, string name, params object[] args)
        {
            // Call tries a property first and otherwise invokes a method of that name, so a
            // missing member of either kind throws.
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            var property = target.GetType().GetProperty(name, flags);
            return property != null ? property.GetValue(target) : target.GetType().GetMethod(name, flags).Invoke(target, args);
        }

        // The built-in templates call ToResourceString (WPF), so the layout comes from the
        // TicketLayoutConfig.xml that test-print mode reads first.
        [Fact]
        public void TicketLayoutIsFilledFromTheTicket()
        {
            // The file must exist before CreatePrintModels runs; finally removes it even when an
            // assertion fails.
            ConfigHelper.SaveToFile("TicketLayoutConfig.xml", new List<TicketLayoutModel>
            {
                new TicketLayoutModel { Element = TicketLayoutElement.HallName, ElementValue = "影厅:{0}", X = 57, Y = 30 },
                new TicketLayoutModel { Element = TicketLayoutElement.FilmName, ElementValue = "{0}", Y = 50 },
                new TicketLayoutModel { Element = TicketLayoutElement.SeatCode, ElementValue = "座号:{0}", Y = 70 },
                new TicketLayoutModel { Element = TicketLayoutElement.PlayTime, ElementValue = "{0}", Y = 90 },
                new TicketLayoutModel { Element = TicketLayoutElement.QRCode, Y = 134 },
            });
            try
            {
                var order = new TicketOrderInfo { HallName = "1号厅", FilmName = "Film", IsAllocated = false, StartDateTime = new DateTime(2024, 1, 5, 19, 30, 0) };
                var ticket = new TicketInfo { InfoCode = "1234567890123456", PrintCount = 2 };
                // Test-print mode makes the printer read the saved layout rather than the built-in
                // templates.
                var layout = (List<TicketLayoutModel>)Call(new LptPrinter("LPT", "1", 0) { IsPrintTestMode = true }, "CreatePrintModels", order, ticket);

                var hall = layout.Single(x => x.Element == TicketLayoutElement.HallName);
                Assert.Equal("影厅:1号厅", hall.ElementValue);
                // The printer rescales the configured position, so X 57 becomes 11 and Y 30
                // becomes 3; width 200 and font size 1 are not in the file.
                Assert.Equal(new[] { 11, 3, 200, 1 }, new[] { hall.X, hall.Y, hall.Width, hall.FontSize });
                // PrintCount 2 adds the "(补2)" suffix to the film name.
                Assert.Equal("Film(补2)", layout.Single(x => x.Element == TicketLayoutElement.FilmName).ElementValue);
                // With IsAllocated false, the seat template is replaced by fixed text.
                Assert.Equal("不对号入座", layout.Single(x => x.Element == TicketLayoutElement.SeatCode).ElementValue);
                Assert.Equal("2024-01-05 19:30", layout.Single(x => x.Element == TicketLayoutElement.PlayTime).ElementValue);
                Assert.Equal("1234567890123456", layout.Single(x => x.Element == TicketLayoutElement.QRCode).ElementValue);
            }
            finally
            {
                File.Delete("TicketLayoutConfig.xml");
            }
        }

        [Fact]
        public void CashDrawerCommandIsEscP()
        {
            // This is ESC p with pin 0, an on-time of 60 and an off-time of 0xFF.
            var expected = new byte[] { 0x1B, 0x70, 0x00, 60, 0xFF };
            // OrderPrinter exposes the command as a property, and LptPrinter is reached through
            // its getter name, so Call takes its method path there.
            Assert.Equal(expected, (byte[])Call(new OrderPrinter("LPT", "1", 0), "CashBoxCommand"));
            Assert.Equal(expected, (byte[])Call(new LptPrinter("LPT", "1", 0), "get_CashBoxCommand"));
        }

        [Fact]
        public void QrImageForTicketCode()
        {
            // 16 digits fit version 1 (21 modules) at level L; scale 4 gives 84 pixels a side.
            var image = (Bitmap)QRCodeHandler.CreateQRCode("1234567890123456", "Byte", 4, 0, "L");
            Assert.Equal(new Size(84, 84), image.Size);
            Assert.Equal(Color.Black.ToArgb(), image.GetPixel(0, 0).ToArgb());
            // Pixel x 28 is module 7, the light separator beside the top-left finder pattern, so
            // this holds only when there is no border around the code.
            Assert.Equal(Color.White.ToArgb(), image.GetPixel(4 * 7, 0).ToArgb());
        }
    }
}
