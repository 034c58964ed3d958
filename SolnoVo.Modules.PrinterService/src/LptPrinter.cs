/*
 * Builds print jobs for a ticket and receipt printer on a parallel (LPT) or serial (COM) port and
 * sends each job as one write. Sources are ticket layouts, goods orders, refunds, membership card
 * events and sales reports. Every public print method runs the same cycle: Open the port type
 * chosen in the constructor, build the whole command string in memory, encode it as GB2312, send
 * it with SendCommand, and Close in a finally block, so no connection outlives a job. Open,
 * SendCommand and Close share _handle and _serialPort, so a job has to call them in that order.
 * Tickets go through CreatePrintModels, which scales layout coordinates into text columns and
 * rows, and then Print, which splits the rows around an optional QR code image. Receipts end with
 * the _cutEpson bytes, and CutByteString pads or truncates cell text to fixed byte widths so the
 * columns line up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using System.Windows.Controls;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.More;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.Extensions;
using static SolnoVo.Contract.Global;
using System.Drawing;
using System.IO.Ports;
using SolnoVo.Contract.Models.Priter;
using SolnoVo.Modules.PrinterService.Helper;

namespace SolnoVo.Modules.PrinterService
{
    /// <summary>
    /// One class serves four printer interfaces: tickets, goods receipts, the cash box and member
    /// vouchers. Each public method is self-contained, opening and closing the port itself, so
    /// callers never manage the connection.
    /// </summary>
    public class LptPrinter : ITicketPrinter, IGoodPrinter, ICashBox, IMemberPrinter
    {
        /// <summary>
        /// Port name handed unchanged to PrintApi.OpenLptPort or PrintApi.Open_Com. Its accepted
        /// format is whatever those calls accept.
        /// </summary>
        private readonly string _port;
        /// <summary>
        /// Compared exactly and case-sensitively with "LPT" and "COM". Any other value makes Open
        /// and both SendCommand overloads return false and makes Close do nothing.
        /// </summary>
        private readonly string _portType;
        /// <summary>
        /// Read only on the COM path, where Open passes it to Open_Com together with the port name.
        /// </summary>
        private readonly int _baudRate;
        /// <summary>
        /// Set by OpenLptPort through its out parameter, then read by Write and CloseLptPort. It is
        /// only meaningful for the LPT port type, between a successful Open and the following
        /// Close.
        /// </summary>
        private IntPtr _handle;
        /// <summary>
        /// Created with the instance and passed by ref to Open_Com, so Open_Com can configure it or
        /// replace it. Close closes whichever SerialPort instance the field holds at that moment.
        /// </summary>
        SerialPort _serialPort = new SerialPort();
        private readonly string _esc = Convert.ToChar(27).ToString();
        private readonly string _lf = Convert.ToChar(10).ToString();
        private readonly string _gs = Convert.ToChar(29).ToString();
        private readonly string _fs = Convert.ToChar(28).ToString();
        /// <summary>
        /// Appended as the final bytes of every byte job built in this class: Print and each
        /// receipt. All of its characters are below 0x80, so GB2312 encoding turns them into the
        /// same byte values.
        /// </summary>
        private readonly string _cutEpson = Convert.ToChar(29).ToString() + "V" + Convert.ToChar(66) + "\x00";
        private readonly string _cutBeiYang = Convert.ToChar(29).ToString() + "V" + "\x00";
        private readonly string _cutPartner = Convert.ToChar(29).ToString() + "(" + "F" + Convert.ToChar(4) + Convert.ToChar(0) + Convert.ToChar(2) + Convert.ToChar(0) + Convert.ToChar(0) + Convert.ToChar(0) + Convert.ToChar(29) + Convert.ToChar(12) + Convert.ToChar(27) + Convert.ToChar(64) + Convert.ToChar(29) + "V" + Convert.ToChar(66) + "\x00";

        /// <summary>
        /// Only stores the connection settings and does no I/O. The port is opened and closed again
        /// by each print call, so building an instance cannot fail on a missing device.
        /// </summary>
        public LptPrinter(string portType, string port, int baudRate)
        {
            _port = port;
            _portType = portType;
            _baudRate = baudRate;
        }

        /// <summary>
        /// 布局名称
        /// </summary>
        public string LayoutName { get; set; }

        /// <summary>
        /// 测试模式
        /// </summary>
        public bool IsPrintTestMode { get; set; }
        public bool IsTicketLandscape { set; get; }
        public bool IsRolate180 { get; set; }
        /// <summary>
        /// Read by _leftText. Only an exact match with the model name checked there indents receipt
        /// lines, and any other value, including null, gives no indent.
        /// </summary>
        public string PrinterName { get; set; }

        /// <summary>
        /// Opens the connection chosen by _portType and returns PrintApi's result. Every print
        /// method checks this result before sending and returns false on failure without building
        /// further output.
        /// </summary>
        public bool Open()
        {
            if (_portType == "LPT")
            {
                // The handle is kept in _handle so that SendCommand and Close, called later in the
                // same job, reach the same port.
                return PrintApi.OpenLptPort(_port, out _handle);
            }
            else if (_portType == "COM")
            {
                // Passing the field by ref lets Open_Com store the opened port in _serialPort,
                // which the COM branches of SendCommand and Close then use.
                return PrintApi.Open_Com(_port, _baudRate, ref _serialPort);
            }
            // Reached for any port type other than the two exact strings above, so a misconfigured
            // type shows up as a failed Open and never as an exception.
            return false;
        }

        /// <summary>
        /// Sends a command string. LPT counts as success only when Write returns 0. COM always
        /// reports true because nothing from PrintToCom is inspected, so a COM job's result
        /// reflects Open only. PosRePrint is the one method here that uses this overload.
        /// </summary>
        public bool SendCommand(string command)
        {
            if (_portType == "LPT")
            {
                return PrintApi.Write(_handle, command) == 0;
            }
            else if (_portType == "COM")
            {
                PrintApi.PrintToCom(_serialPort, 1, command);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Sends bytes that are already encoded. Print, all the GB2312 receipts and OpenCashBox use
        /// this overload, so their bytes reach the port exactly as built. The success rules match
        /// the string overload: Write must return 0 on LPT, and COM always returns true.
        /// </summary>
        public bool SendCommand(byte[] command)
        {
            if (_portType == "LPT")
            {
                return PrintApi.Write(_handle, command) == 0;
            }
            else if (_portType == "COM")
            {
                PrintApi.PrintToCom(_serialPort, 0, command);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Closes whatever port type is configured without checking whether Open succeeded. The
        /// print methods call it from finally blocks, so it also runs after a failed Open or an
        /// exception during building.
        /// </summary>
        public void Close()
        {
            if (_portType == "LPT")
            {
                PrintApi.CloseLptPort(_handle);
            }
            if (_portType == "COM")
            {
                _serialPort.Close();
            }
        }


        #region 打印票功能
        /// <summary>
        /// 打印票
        /// </summary>layer:普通票没有 
        /// <returns></returns>
        public bool PrintTickets(TicketOrderInfo ticketOrderInfo, out List<TicketInfo> ticketInfos)
        {
            // The port is opened once for the whole order, so every ticket is sent in the same
            // session, and the finally block closes it whether the loop ends normally, breaks or
            // throws.
            try
            {
                // Assigned first so the out parameter holds a list even when Open fails; in that
                // case the caller gets false and an empty list.
                ticketInfos = new List<TicketInfo>();
                var isSuccess = Open();
                if (!isSuccess)
                {
                    return false;
                }

                // Each ticket gets its own layout and its own Print call, so each is a separate
                // byte job ending with its own cut bytes.
                foreach (var ticketInfo in ticketOrderInfo.TicketBaseInfoList)
                {
                    var layoutModels = CreatePrintModels(ticketOrderInfo, ticketInfo);
                    if (!Print(layoutModels))
                    {
                        isSuccess = false;
                        // Stops at the first failed send, and ticketInfos then holds only the
                        // tickets sent before it. For example, with three tickets and a failure on
                        // the second, the list holds the first ticket only and the method returns
                        // false.
                        break;
                    }
                    ticketInfos.Add(ticketInfo);
                }
                // Also true for an empty TicketBaseInfoList, because isSuccess still holds Open's
                // true value when the loop never runs.
                return isSuccess;
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// Prefix placed before most receipt lines: three spaces when PrinterName equals the model
        /// checked here, otherwise empty. Ticket printing through Print does not use it.
        /// </summary>
        private string _leftText
        {
            get
            {
                if (PrinterName == "STAR-786")
                {
                    return "   ";
                }
                else
                {
                    return "";

                }
            }
        }

        /// <summary>
        /// 打印一张票
        /// </summary>layer:3D
        /// <param name="ticketOrderInfo"></param>
        /// <param name="ticketInfo"></param>
        /// <returns></returns>
        public bool PrintTicket(TicketOrderInfo ticketOrderInfo, TicketInfo ticketInfo)
        {
            try
            {
                // Single-ticket variant: it opens its own session, prints one layout through Print
                // and closes in finally, and returns Print's result directly.
                var isSuccess = Open();
                if (!isSuccess)
                {
                    return false;
                }
                var layoutModels = CreatePrintModels(ticketOrderInfo, ticketInfo);

                return Print(layoutModels);
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// Fetches the ticket layout and converts its coordinates from layout units into the
        /// character columns and text rows that Print expects.
        /// </summary>
        private List<TicketLayoutModel> CreatePrintModels(TicketOrderInfo ticketOrderInfo, TicketInfo ticketInfo)
        {
            // Passes IsPrintTestMode through to TicketLayoutHelper; the "Y" and null arguments are
            // passed as they stand.
            var layoutModels = TicketLayoutHelper.GetTicketLayout("Y", IsPrintTestMode, ticketOrderInfo, ticketInfo, null);
            layoutModels.ForEach(x =>
            {
                // Every element is forced to size 1, whatever the layout says, so Set_HeightWidth
                // in Print always gets 1 for both dimensions.
                x.FontSize = 1;
                // x.X / 5 is integer division, done before the double cast, so the column rounds
                // down. For example, X = 123 gives 24, and Ceiling keeps 24.
                x.X = (int)Math.Ceiling((double)(x.X / 5));
                // Also integer division, plus one, so layout Y values 0 to 13 land on row 1;
                // Print's row loops start at 1. For example, Y = 70 gives 70 / 14 = 5, then 6.
                x.Y = (int)Math.Ceiling((double)(x.Y / 14)) + 1;
            });
            return layoutModels;
        }
        #endregion

        /// <summary>
        /// Prints one ticket from row-based layout items. Rows 1..j-1 are sent as text. The eight
        /// rows from j, where j is the QR code row, go into a combined image with the QR code
        /// beside them. Rows from j+8 to the last row are sent as text after that image. With no QR
        /// code, j is one past the last row, so every row is sent as text in the upper block.
        /// </summary>
        public bool Print(List<TicketLayoutModel> items)
        {
            string TicketLayoutElementValue = Convert.ToChar(0x1B).ToString() + Convert.ToChar(0x33).ToString() + Convert.ToChar(0x0F).ToString();
            // Stays empty when there is no QR image, so the byte concatenation at the end adds
            // nothing between the two text blocks.
            byte[] buff1 = new byte[0];
            Bitmap QrCodeBitmap = null;
            List<string> l_QRCodeList = new List<string>();
            // Highest row number in the layout. Max throws InvalidOperationException on an empty
            // list, so Print needs at least one item. Items on rows below 1 are never printed,
            // because both row loops start at 1 or later.
            var maxHeigth = items.Max(x => x.Y);
            // Only the first QR code element is used. Any further QR elements are treated as
            // ordinary text: the QR-row filter excludes them, but the upper and lower blocks do
            // not.
            var qrModel = items.FirstOrDefault(x => x.Element == TicketLayoutElement.QRCode);
            // Without a QR element, j is one past the last row. The upper loop then covers every
            // row, and the lower loop starts at maxHeigth + 9, so it adds no rows.
            int j = maxHeigth + 1;
            if (qrModel != null) { j = qrModel.Y; }
            // A QR element with a blank value still moves j to its row but creates no image. Rows
            // j to j+7 are then left out of both text blocks and are not printed at all.
            if (qrModel != null && !string.IsNullOrWhiteSpace(qrModel.ElementValue))
            {
                // The QR code text is encoded with the parameters shown and then scaled to a fixed
                // 192 by 192 pixel bitmap, whatever the size CreateQRCode returned.
                var QR_image = QRCodeHandler.CreateQRCode(qrModel.ElementValue, "Byte", 4, 0, "L");
                QrCodeBitmap = new Bitmap(QR_image, 192, 192);
                j = qrModel.Y;
                var row = j;
                // Collects exactly eight strings, one for each row from j to j+7, to go beside the
                // QR image. Row j itself is included, but the QR element is filtered out of it.
                while (row < j + 8)
                {
                    var ticketItems = items.Where(x => x.Y == row && x.Element!= TicketLayoutElement.QRCode).ToList();
                    if (ticketItems.Count > 0)
                    {
                        string str = "";
                        ticketItems.ForEach(x =>
                        {
                            // Each item is preceded by X - 23 spaces, so X = 30 gives 7 spaces and
                            // X of 23 or less gives none. The padding is added per item and is not
                            // cumulative: a second item on the same row starts 7 spaces after the
                            // end of the first, not at column 30. Items are taken in list order,
                            // not sorted by X.
                            for (int i = 0; i < x.X - 23; i++)
                            {
                                str += " ";
                            }
                            str += x.ElementValue;
                        });
                        l_QRCodeList.Add(str);
                    }
                    else
                    {
                        // A row with no items still contributes a placeholder, so the eight
                        // strings stay aligned with rows j to j+7.
                        l_QRCodeList.Add("  ");
                    }
                    row++;
                }
            }
            // Upper block: rows 1 to j-1, with the items of each row sorted by X so their
            // positions are applied left to right.
            for (int i = 1; i < j; i++)
            {
                var ticketItems = items.Where(x => x.Y == i).OrderBy(x => x.X).ToList();

                ticketItems.ForEach(x =>
                {
                    // Every item carries its own font, size and position commands, so formatting
                    // does not carry over from the previous item.
                    TicketLayoutElementValue += LptHelper.Set_Font(false, x.FontBold, true, true, false);
                    TicketLayoutElementValue += LptHelper.Set_HeightWidth(x.FontSize, x.FontSize);
                    // Set_Distance gets the scaled column from CreatePrintModels, and the tab
                    // character that follows comes before the element's text.
                    TicketLayoutElementValue += LptHelper.Set_Distance(x.X);
                    TicketLayoutElementValue += "\t" + x.ElementValue;
                });
                // The line feed is added even for rows with no items, so gaps in the layout's row
                // numbers become blank lines on paper.
                TicketLayoutElementValue = TicketLayoutElementValue + _lf;
            }


            string lastTicketLayoutElementValue = Convert.ToChar(0x1B).ToString() + Convert.ToChar(0x33).ToString() + Convert.ToChar(0x0F).ToString();
            // Lower block: rows from j+8 up to and including maxHeigth, printed after the QR
            // image.
            for (int i = j + 8; i <= maxHeigth; i++)
            {
                // Unlike the upper block, items here keep their list order and are not sorted by
                // X.
                var ticketItems = items.Where(x => x.Y == i).ToList();
                ticketItems.ForEach(x =>
                {
                    lastTicketLayoutElementValue += LptHelper.Set_Font(false, x.FontBold, true, true, false);
                    lastTicketLayoutElementValue += LptHelper.Set_HeightWidth(x.FontSize, x.FontSize);
                    lastTicketLayoutElementValue += LptHelper.Set_Distance(x.X);
                    lastTicketLayoutElementValue += "\t" + x.ElementValue;
                });
                lastTicketLayoutElementValue = lastTicketLayoutElementValue + _lf;
            }

            if (QrCodeBitmap != null)
            {
                int count = l_QRCodeList.Count;
                for (int i = 0; i < 8 - count; i++)
                {
                    l_QRCodeList.Add(" ");
                }
                // Nine two-space strings are passed to printQR.GetImageByte together with the QR
                // bitmap, the eight row strings and the arguments 2 and 0. The bytes it returns
                // become buff1 and go between the two text blocks.
                List<string> l_txt = new List<string>()
                {
                    "  ","  ","  ","  ","  ","  ","  ","  ","  "
                };
                buff1 = printQR.GetImageByte(l_txt, QrCodeBitmap, l_QRCodeList, 2, 0);
            }
            // An extra line feed ends the upper block, so it is separated from the image or lower
            // block that follows.
            TicketLayoutElementValue = TicketLayoutElementValue + _lf;
            // The text blocks are encoded as GB2312, two bytes per Chinese character. With the
            // default encoder fallback, characters that GB2312 lacks become '?'.
            byte[] b1 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(TicketLayoutElementValue);
            byte[] b2 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(_cutEpson);
            byte[] b3 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(lastTicketLayoutElementValue);
            // Final job layout: upper text, QR image bytes (possibly empty), lower text, then the
            // _cutEpson bytes, all sent in one SendCommand call.
            byte[] b = new byte[b1.Length + buff1.Length + b3.Length + b2.Length];
            b1.CopyTo(b, 0);
            buff1.CopyTo(b, b1.Length);
            b3.CopyTo(b, b1.Length + buff1.Length);
            b2.CopyTo(b, b1.Length + buff1.Length + b3.Length);
            return SendCommand(b);
        }

        #region Pos 打印

        /// <summary>
        /// 退票凭证打印
        /// </summary>
        /// <returns></returns>
        public bool PrintRefundVoucher(TicketOrderInfo ticketOrderInfo, List<TicketInfo> items)
        {
            string ESC = Convert.ToChar(0x1B).ToString();
            string GS = Convert.ToChar(0x1D).ToString();
            string LF = Convert.ToChar(0x0A).ToString();
            string FS = Convert.ToChar(0x1C).ToString();
            // Holds one voucher at a time. Each iteration starts it anew, so vouchers never
            // accumulate in one string.
            var TicketLayoutElementValue = "";

            try
            {
                // The operator's account comes from IDataService before the port is opened. If
                // that lookup throws, the finally block still runs Close on the unopened port.
                var loginName = Container.GetExportedValue<IDataService>().GetUserModel().Account;
                var isSuccess = Open();
                if (!isSuccess)
                {
                    return false;
                }

                var mySuccess = true;
                // One voucher per TicketInfo, each sent as its own byte job that ends with the cut
                // bytes, so every refunded ticket gets a separate slip.
                foreach (var item in items)
                {
                    // Assignment, not append: every voucher starts with ESC @ and sets its own
                    // print settings, so nothing is inherited from the voucher before.
                    TicketLayoutElementValue = ESC + "@";
                    // 打印浓度
                    TicketLayoutElementValue = TicketLayoutElementValue + ESC + "R" + Convert.ToChar(15);
                    // 设置字体(加粗)
                    TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(29);

                    // The header repeats the sequence used by the other receipts: ESC D with 0,
                    // then a tab, then a font reset and ESC D with 0x13 and 0, before the title.
                    TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0);
                    TicketLayoutElementValue = TicketLayoutElementValue + Convert.ToChar(9);

                    TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(0);
                    TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0x13) + Convert.ToChar(0);
                    // The _leftText prefix also indents every body line below, so all lines shift
                    // together when the indent applies.
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "退票凭证";
                    TicketLayoutElementValue = TicketLayoutElementValue + LF + LF;

                    TicketLayoutElementValue = TicketLayoutElementValue + LptHelper.Set_Distance(0);
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "影片名称:" + ticketOrderInfo.FilmName;
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "影厅:" + ticketOrderInfo.HallName;
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;

                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "票号:" + item.TicketNo;
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    // The seat line is built from the row and column names, so RowName "5" and
                    // ColName "8" print as 5排8座.
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "座位号:" + item.RowName + "排" + item.ColName + "座";
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "票类:" + item.TicketTypeName;
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    // The currency unit comes from ResourceHelper.ToResourceString rather than a
                    // literal, unlike the goods and member receipts that append the literal 元.
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "票价:" + item.Price + ResourceHelper.ToResourceString("元");
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    // The parentheses make the two fees add as numbers before the string
                    // concatenation. A ServiceFee of 2 and a ChannelFee of 1 print as 3, not 21.
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "增值服务费:" + (item.ServiceFee + item.ChannelFee) + ResourceHelper.ToResourceString("元");
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "网络代售费:" + item.AgentFee + ResourceHelper.ToResourceString("元");
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "操作人:" + loginName;
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    // The refund date is the time of printing, not a value carried by the ticket
                    // or the order.
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "退票日期:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;


                    // 走纸并切刀
                    TicketLayoutElementValue = TicketLayoutElementValue + ESC + "j" + Convert.ToChar(10);

                    // Each voucher is encoded and joined with the cut bytes separately, then sent
                    // on its own.
                    byte[] buff1 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(TicketLayoutElementValue);
                    byte[] buff2 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(_cutEpson);
                    byte[] b = new byte[buff1.Length + buff2.Length];
                    buff1.CopyTo(b, 0);
                    buff2.CopyTo(b, buff1.Length);

                    var Success = SendCommand(b);
                    if (!Success)
                    {
                        mySuccess = false;
                        // Stops at the first failed send, and the remaining tickets get no
                        // voucher. Unlike PrintTickets, the caller only sees false and is not told
                        // which vouchers were printed.
                        break;
                    }
                }
                // Stays true when items is empty: nothing is sent, but the port is still opened
                // and closed.
                return mySuccess;
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// 打印票
        /// </summary>layer:2D
        /// <returns></returns>
        public bool PrintTickets(TicketOrderInfo ticketOrderInfo, TicketInfo ticketInfo, List<TicketLayoutModel> ticketLayoutModels)
        {
            return false;
        }

        /// <summary>
        /// 补打小票
        /// </summary>
        /// <returns></returns>
        public bool PosRePrint()
        {
            // Builds a fixed slip whose labels carry no data apart from the reprint time. The
            // whole string is ready before the port is opened.
            string ESC = Convert.ToChar(0x1B).ToString();
            string GS = Convert.ToChar(0x1D).ToString();
            string LF = Convert.ToChar(0x0A).ToString();
            string FS = Convert.ToChar(0x1C).ToString();
            var TicketLayoutElementValue = "";
            // Starts with ESC @ and then the same density and bold-font settings as the other
            // receipts, as the existing comments mark.
            TicketLayoutElementValue = ESC + "@";
            // 打印浓度
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "R" + Convert.ToChar(15);
            // 设置字体(加粗)
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(29);

            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + Convert.ToChar(9) + LF;
            TicketLayoutElementValue = TicketLayoutElementValue + "1132" + LF;
            TicketLayoutElementValue = TicketLayoutElementValue + "小票" + LF;
            TicketLayoutElementValue = TicketLayoutElementValue + LF;

            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0x13) + Convert.ToChar(0);
            // The seller and sale-date labels carry no values. Only 补打日期 is filled in, with the
            // current time.
            TicketLayoutElementValue = TicketLayoutElementValue + "销售员:" + LF;
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0x1B) + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + "销售日期:" + LF;
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0x1B) + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + "补打日期:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + LF;
            TicketLayoutElementValue = TicketLayoutElementValue + "========= 商品明细 =========" + LF;
            // Sets another ESC D sequence, with 11, 17, 23 and a terminating 0, just before the
            // payment section divider.
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(11) + Convert.ToChar(17) + Convert.ToChar(23) + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + "--------- 付款明细 ---------" + LF;
            // string.Format here gives the same result as concatenation: ESC, 'D', then the
            // characters 22 and 0 are appended to the text built so far.
            TicketLayoutElementValue = string.Format("{0}{1}D{2}{3}", TicketLayoutElementValue, ESC, Convert.ToChar(22), Convert.ToChar(0));
            TicketLayoutElementValue = TicketLayoutElementValue + "----------------------------" + LF;
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(15) + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + "总数:" + LF;
            TicketLayoutElementValue = TicketLayoutElementValue + LF;

            // 走纸并切刀
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "j" + Convert.ToChar(10);
            // The characters that make up _cutEpson are added straight into the string here,
            // rather than appended later as separately encoded bytes.
            TicketLayoutElementValue = TicketLayoutElementValue + GS + "V" + Convert.ToChar(66) + Convert.ToChar(0);
            try
            {
                if (!Open())
                {
                    return false;
                }
                // Sent through the string overload, so the string is not encoded to GB2312 here:
                // how the Chinese text becomes bytes is left to PrintApi.Write and PrintToCom.
                return SendCommand(TicketLayoutElementValue);
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// 打印用户卖品销售明细
        /// </summary>
        /// <returns></returns>
        public bool PrintSaleInfo(GoodsReportModel goodsReportModel)
        {
            // Unlike most receipts, the port is opened before any text is built, and the user
            // lookup and all formatting happen while it is open.
            try
            {
                var isSuccess = Open();
                if (!isSuccess)
                {
                    return false;
                }
                // The operator account printed in the header comes from the current user in
                // IDataService, not from goodsReportModel.
                UserModel userModel = Container.GetExportedValue<IDataService>().GetUserModel();

                // Starts with the same three-character prefix as the text blocks in Print, with no
                // ESC @ reset, so any settings left on the printer still apply.
                string TicketLayoutElementValue = Convert.ToChar(0x1B).ToString() + Convert.ToChar(0x33).ToString() + Convert.ToChar(0x0F).ToString();
                TicketLayoutElementValue = TicketLayoutElementValue + LptHelper.Set_Distance(0);
                // Each header line is a Set_Distance(0) sequence, a tab, the indent and the text,
                // followed by two line feeds, which double-spaces the report.
                TicketLayoutElementValue = TicketLayoutElementValue + "\t" + _leftText + "【用户销售明细】";
                TicketLayoutElementValue = TicketLayoutElementValue + _lf + _lf;
                TicketLayoutElementValue = TicketLayoutElementValue + LptHelper.Set_Distance(0);
                TicketLayoutElementValue = TicketLayoutElementValue + "\t" + _leftText + "操作员：" + userModel.Account;
                TicketLayoutElementValue = TicketLayoutElementValue + _lf + _lf;
                TicketLayoutElementValue = TicketLayoutElementValue + LptHelper.Set_Distance(0);
                TicketLayoutElementValue = TicketLayoutElementValue + "\t" + _leftText + "打印日期：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                TicketLayoutElementValue = TicketLayoutElementValue + _lf + _lf;
                TicketLayoutElementValue = TicketLayoutElementValue + LptHelper.Set_Distance(0);
                TicketLayoutElementValue = TicketLayoutElementValue + "\t" + _leftText + "======================================================";
                TicketLayoutElementValue = TicketLayoutElementValue + _lf + _lf;
                TicketLayoutElementValue = TicketLayoutElementValue + LptHelper.Set_Distance(0);
                TicketLayoutElementValue = TicketLayoutElementValue + "\t" + _leftText + "名称                       销售数  退货数  小计";
                TicketLayoutElementValue = TicketLayoutElementValue + _lf + _lf;
                TicketLayoutElementValue = TicketLayoutElementValue + LptHelper.Set_Distance(0);
                TicketLayoutElementValue = TicketLayoutElementValue + "\t" + _leftText + "======================================================";
                TicketLayoutElementValue = TicketLayoutElementValue + _lf + _lf;
                // Throws if GoodsStatisticList is null. An empty list prints only the header and
                // the totals.
                goodsReportModel.GoodsStatisticList.ForEach(x =>
                {
                    var name = "";
                    // Names longer than 10 characters are cut to their first 10, so a 12-character
                    // name keeps characters 0 to 9 and the numeric columns stay in place.
                    if (x.ItemName.Length > 10)
                    {
                        name = x.ItemName.Substring(0, 10);
                    }
                    else
                    {
                        name = x.ItemName;
                    }
                    TicketLayoutElementValue = TicketLayoutElementValue + LptHelper.Set_Distance(0);
                    TicketLayoutElementValue = TicketLayoutElementValue + "\t" + name;
                    // The count, refund and amount columns are placed with Set_Distance(30), (40)
                    // and (50), each followed by a tab, matching the header's column labels.
                    TicketLayoutElementValue += LptHelper.Set_Distance(30);
                    TicketLayoutElementValue = TicketLayoutElementValue + "\t" + x.SellAndTakeCount;
                    TicketLayoutElementValue += LptHelper.Set_Distance(40);
                    TicketLayoutElementValue = TicketLayoutElementValue + "\t" + x.RefundCount;
                    TicketLayoutElementValue += LptHelper.Set_Distance(50);
                    TicketLayoutElementValue = TicketLayoutElementValue + "\t" + x.PayAmount;
                    TicketLayoutElementValue = TicketLayoutElementValue + _lf + _lf;
                });
                TicketLayoutElementValue = TicketLayoutElementValue + LptHelper.Set_Distance(0);
                TicketLayoutElementValue = TicketLayoutElementValue + "\t" + _leftText + "------------------------------------------------------";
                TicketLayoutElementValue = TicketLayoutElementValue + _lf + _lf;
                TicketLayoutElementValue = TicketLayoutElementValue + LptHelper.Set_Distance(0);
                // The sale and refund totals come from the report model itself, while the amount
                // total on the following line is computed from the item list.
                TicketLayoutElementValue = TicketLayoutElementValue + "\t" + _leftText + "销售总数：" + goodsReportModel.SellAndTakeCount + "件";
                TicketLayoutElementValue = TicketLayoutElementValue + _lf + _lf;
                TicketLayoutElementValue = TicketLayoutElementValue + LptHelper.Set_Distance(0);
                TicketLayoutElementValue = TicketLayoutElementValue + "\t" + _leftText + "退货总数：" + goodsReportModel.RefundCount + "件";
                TicketLayoutElementValue = TicketLayoutElementValue + _lf + _lf;
                TicketLayoutElementValue = TicketLayoutElementValue + LptHelper.Set_Distance(0);
                // The "合计" line prints the sum of the item subtotals.
                TicketLayoutElementValue = TicketLayoutElementValue + "\t" + _leftText + "合计：" + goodsReportModel.GoodsStatisticList.Sum(x => x.PayAmount) + "元";
                TicketLayoutElementValue = TicketLayoutElementValue + _lf + _lf;

                // The report text and the cut bytes are encoded separately and joined into one
                // job.
                byte[] buff1 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(TicketLayoutElementValue);
                byte[] buff2 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(_cutEpson);
                byte[] b = new byte[buff1.Length + buff2.Length];
                buff1.CopyTo(b, 0);
                buff2.CopyTo(b, buff1.Length);

                return SendCommand(b);
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// 卖品打印小票 （合并打印小票）
        /// </summary>
        /// <returns></returns>
        public bool PrintGoodSaleCheck(GoodOrderInfoModel goodOrderInfoModel, bool isRefund, bool isPickGood, bool isReprint = false)
        {
            string ESC = Convert.ToChar(0x1B).ToString();
            string GS = Convert.ToChar(0x1D).ToString();
            string LF = Convert.ToChar(0x0A).ToString();
            string FS = Convert.ToChar(0x1C).ToString();
            var TicketLayoutElementValue = "";
            // Header commands are built before the try block. The port is opened only inside it,
            // so a failed Open still reaches the finally Close.
            TicketLayoutElementValue = ESC + "@";
            // 打印浓度
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "R" + Convert.ToChar(15);
            // 设置字体(加粗)
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(29);

            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + Convert.ToChar(9);

            try
            {
                var isSuccess = Open();
                if (!isSuccess)
                {
                    return false;
                }
                // The cinema name and operator account come from the current user in IDataService.
                UserModel userModel = Container.GetExportedValue<IDataService>().GetUserModel();


                TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(0);
                TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0x13) + Convert.ToChar(0);
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + userModel.CinemaName;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;

                var type = "";
                // The slip type is chosen in order of precedence: order type first, then isRefund
                // overrides it, and isPickGood overrides both. With isRefund and isPickGood both
                // true, the slip is titled 取货.
                type = goodOrderInfoModel.OrderType == SaleGoodMode.Order ? "订货" : "销售";
                if (isRefund)
                {
                    type = "退货";
                }
                if (isPickGood)
                {
                    type = "取货";
                }

                // isReprint appends the reprint marker to the title line.
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + type + "小票" + (isReprint == true ? "(补打)" : "");

                TicketLayoutElementValue = TicketLayoutElementValue + LF;

                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "操作员：" + userModel.Account;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;

                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "单号：" + goodOrderInfoModel.OrderId;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;

                // The pickup code line appears only for SaleGoodMode.Order orders.
                if (goodOrderInfoModel.OrderType == SaleGoodMode.Order)
                {
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "取货号：" + goodOrderInfoModel.PickupCode;
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                }


                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "销售日期：" + goodOrderInfoModel.GmtSell.ToString("yyyy-MM-dd HH:mm:ss");
                TicketLayoutElementValue = TicketLayoutElementValue + LF;


                if (isReprint)
                {
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "补打日期：" + goodOrderInfoModel.GmtSell.ToString("yyyy-MM-dd HH:mm:ss");
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                }


                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "==========商品明细==========";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "序号 商品名    单价  数量 小计";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "---------------------------";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                // Both locals are captured by the ForEach lambda: i numbers the items from 1, and
                // isMemberDiscount turns true once any item gets the star mark.
                int i = 0;
                bool isMemberDiscount = false;
                goodOrderInfoModel.GoodsList.ForEach(x =>
                {
                    i++;
                    // The name is split by StringHelper.SplitString with 5. The first piece goes
                    // on the item line and each further piece gets its own line below it.
                    var l_name = StringHelper.SplitString(x.ItemName, 5);

                    string memberCradDiscountStr = "";
                    // 判断是否为会员打折商品
                    if (goodOrderInfoModel.PaymentList != null && goodOrderInfoModel.PaymentList.Exists(y => y.PaymentMethodCode == PaymentWayCode.MemberCard.ToString()) && x.IsMemberCardDiscount && x.PayAmount < x.ItemPrice*x.ItemCount)
                    {
                        // The star mark needs all four conditions: a payment list, a MemberCard
                        // payment in it, an item flagged for member discount, and a PayAmount
                        // below price times count. For example, price 10, count 2 and PayAmount 18
                        // qualify, because 18 is less than 20.
                        memberCradDiscountStr = "*";
                        isMemberDiscount = true;
                    }

                    // Item line: index, then the name cell cut or padded to 12 byte columns, then
                    // price, count and amount cut or padded to 4 columns each. A price of 128.00
                    // becomes "128." and a count of 2 becomes "2   ".
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText+ i;
                    TicketLayoutElementValue = TicketLayoutElementValue + " " + CutByteString(memberCradDiscountStr+l_name[0], 12) + " ";
                    TicketLayoutElementValue = TicketLayoutElementValue + " " + CutByteString(x.ItemPrice.ToString(), 4);
                    TicketLayoutElementValue = TicketLayoutElementValue + " " + CutByteString(x.ItemCount.ToString(), 4);
                    TicketLayoutElementValue = TicketLayoutElementValue + " " + CutByteString(x.PayAmount.ToString(), 4);
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    // Continuation pieces of a long name are indented by a space and padded to the
                    // same 12-column cell, so they sit under the name column.
                    for (int j = 1; j < l_name.Count; j++)
                    {
                        TicketLayoutElementValue = TicketLayoutElementValue +_leftText + " " + CutByteString(l_name[j], 12) + " " + LF;
                    }

                    if (x.Packages != null && x.Packages.Count > 0)
                    {
                        x.Packages.ForEach(y =>
                        {                            
                            // Package component names longer than 9 characters are cut to 9 and
                            // followed by "...", then the quantity is shown after an x.
                            TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "   " + (!string.IsNullOrWhiteSpace(y.ItemName) && y.ItemName.Length > 9 ? y.ItemName.Substring(0, 9) + "..." : y.ItemName) + "   x" + y.Count;
                            TicketLayoutElementValue = TicketLayoutElementValue + LF;
                        });
                    }
                });

                // The star footnote is printed once after the item list, only if at least one item
                // was marked.
                if (isMemberDiscount)
                {
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "注:\"*\"标记为会员卡打折商品";
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                }

                // isRefund switches the section title from 付款明细 to 退款明细. The payment lines below
                // are printed the same way either way.
                var str = "付款明细";
                if (isRefund)
                {
                    str = "退款明细";
                }
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "----------" + str + "----------";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                // The null-conditional call skips the payment lines when PaymentList is null,
                // without throwing.
                goodOrderInfoModel.PaymentList?.ForEach(x =>
                {
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + x.PaymentMethodName + "：" + x.PayAmount + "元";
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                });
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "---------------------------";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                // The 合计 line gets no line feed of its own, so the 总数 text below continues on the
                // same line. With no payment list, 总数 appears alone.
                if (goodOrderInfoModel.PaymentList != null)
                {
                    var payAmount = goodOrderInfoModel.PaymentList.Sum(x => x.PayAmount);
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "合计：" + payAmount + "元";

                }
                // 总数 is the sum of ItemCount over all goods, for example counts 2, 1 and 3 print
                // as 6件.
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "        总数：" +
                                           goodOrderInfoModel.GoodsList.Sum(x => x.ItemCount) + "件";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;

                // Cash received and change share one line, separated by spaces, with one line feed
                // after both.
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "实收：" + goodOrderInfoModel.CashReality + "元";
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "        找零：" + goodOrderInfoModel.CashOddChange + "元";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;


                // The reminder that goods cannot be returned after pickup is printed on every slip
                // except refunds.
                if (!isRefund)
                {
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "温馨提示:取货后不支持退货";
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                }

                // Two blank lines and the ESC j feed come before the cut bytes, which are appended
                // as separate bytes below.
                TicketLayoutElementValue = TicketLayoutElementValue + LF + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + ESC + "j" + Convert.ToChar(10);


                byte[] buff1 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(TicketLayoutElementValue);
                byte[] buff2 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(_cutEpson);
                byte[] b = new byte[buff1.Length + buff2.Length];
                buff1.CopyTo(b, 0);
                buff2.CopyTo(b, buff1.Length);

                return SendCommand(b);
            }
            finally
            {
                Close();
            }
        }
        /// <summary>
        /// 卖品对小票 （合并打印小票）
        /// </summary>
        /// <returns></returns>
        public bool PrintGoodSaleCheck1(GoodOrderInfoModel goodOrderInfoModel, bool isRefund, bool isPickGood, bool isReprint = false)
        {
            // Same slip as PrintGoodSaleCheck, with these differences: no _leftText indent on any
            // line, the full name cut to 12 columns with the star outside the cell, package names
            // cut at 7 characters, and no cash received or change line.
            string ESC = Convert.ToChar(0x1B).ToString();
            string GS = Convert.ToChar(0x1D).ToString();
            string LF = Convert.ToChar(0x0A).ToString();
            string FS = Convert.ToChar(0x1C).ToString();
            var TicketLayoutElementValue = "";
            TicketLayoutElementValue = ESC + "@";
            // 打印浓度
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "R" + Convert.ToChar(15);
            // 设置字体(加粗)
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(29);

            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + Convert.ToChar(9);

            try
            {
                var isSuccess = Open();
                if (!isSuccess)
                {
                    return false;
                }
                UserModel userModel = Container.GetExportedValue<IDataService>().GetUserModel();


                TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(0);
                TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0x13) + Convert.ToChar(0);
                // The cinema name and every later line are written without _leftText, so this slip
                // never indents.
                TicketLayoutElementValue = TicketLayoutElementValue  + userModel.CinemaName;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;

               
                var type = "";
                type = goodOrderInfoModel.OrderType == SaleGoodMode.Order ? "订货" : "销售";
                if (isRefund)
                {
                    type = "退货";
                }
                if (isPickGood)
                {
                    type = "取货";
                }

                TicketLayoutElementValue = TicketLayoutElementValue + type + "小票" + (isReprint == true ? "(补打)" : "");

                TicketLayoutElementValue = TicketLayoutElementValue + LF;

                TicketLayoutElementValue = TicketLayoutElementValue + "操作员：" + userModel.Account;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;

                TicketLayoutElementValue = TicketLayoutElementValue + "单号：" + goodOrderInfoModel.OrderId;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;

                if (goodOrderInfoModel.OrderType == SaleGoodMode.Order)
                {
                    TicketLayoutElementValue = TicketLayoutElementValue + "取货号：" + goodOrderInfoModel.PickupCode;
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                }

                TicketLayoutElementValue = TicketLayoutElementValue + "销售日期：" + goodOrderInfoModel.GmtSell.ToString("yyyy-MM-dd HH:mm:ss");
                TicketLayoutElementValue = TicketLayoutElementValue + LF;

                if (isReprint)
                {
                    TicketLayoutElementValue = TicketLayoutElementValue  + "补打日期：" + goodOrderInfoModel.GmtSell.ToString("yyyy-MM-dd HH:mm:ss");
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                }

                TicketLayoutElementValue = TicketLayoutElementValue + "==========商品明细==========";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + "序号 商品名    单价  数量 小计";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + "---------------------------";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                int i = 0;
                bool isMemberDiscount = false;
                goodOrderInfoModel.GoodsList.ForEach(x =>
                {
                    i++;

                    string memberCradDiscountStr = "";
                    // 判断是否为会员打折商品
                    if (goodOrderInfoModel.PaymentList != null && goodOrderInfoModel.PaymentList.Exists(y => y.PaymentMethodCode == PaymentWayCode.MemberCard.ToString()) && x.IsMemberCardDiscount && x.PayAmount < x.ItemPrice*x.ItemCount)
                    {
                        memberCradDiscountStr = "*";
                        isMemberDiscount = true;
                    }

                    TicketLayoutElementValue = TicketLayoutElementValue + i;
                    // The star is added outside CutByteString, so a marked item's name field takes
                    // 13 columns and pushes its numeric columns one place right.
                    TicketLayoutElementValue = TicketLayoutElementValue  + " " + memberCradDiscountStr+CutByteString(x.ItemName, 12) + " ";
                    TicketLayoutElementValue = TicketLayoutElementValue + " " + CutByteString(x.ItemPrice.ToString(), 4);
                    TicketLayoutElementValue = TicketLayoutElementValue + " " + CutByteString(x.ItemCount.ToString(), 4);
                    TicketLayoutElementValue = TicketLayoutElementValue + " " + CutByteString(x.PayAmount.ToString(), 4);
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;

                    if (x.Packages != null && x.Packages.Count > 0)
                    {
                        x.Packages.ForEach(y =>
                        {
                            // Package names longer than 7 characters are cut to 7 and followed by
                            // "...", with no leading indent.
                            TicketLayoutElementValue = TicketLayoutElementValue + (!string.IsNullOrWhiteSpace(y.ItemName) && y.ItemName.Length > 7 ? y.ItemName.Substring(0, 7) + "..." : y.ItemName) +"   x"+ y.Count;
                            TicketLayoutElementValue = TicketLayoutElementValue + LF;
                        });
                    }
                });
                if (isMemberDiscount)
                {
                    TicketLayoutElementValue = TicketLayoutElementValue + "注:\"*\"标记为会员卡打折商品";
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                }

                var str = "付款明细";
                if (isRefund)
                {
                    str = "退款明细";
                }
                TicketLayoutElementValue = TicketLayoutElementValue + "----------" + str + "----------";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                goodOrderInfoModel.PaymentList?.ForEach(x =>
                {
                    TicketLayoutElementValue = TicketLayoutElementValue  + x.PaymentMethodName + "：" + x.PayAmount + "元";
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                });
                TicketLayoutElementValue = TicketLayoutElementValue + "---------------------------";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                if (goodOrderInfoModel.PaymentList != null)
                {
                    var payAmount = goodOrderInfoModel.PaymentList.Sum(x => x.PayAmount);
                    TicketLayoutElementValue = TicketLayoutElementValue +  "合计：" + payAmount + "元";

                }
                // As in PrintGoodSaleCheck, 总数 follows 合计 on the same line when a payment list
                // exists.
                TicketLayoutElementValue = TicketLayoutElementValue + "        总数：" +
                                           goodOrderInfoModel.GoodsList.Sum(x => x.ItemCount) + "件";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                if (!isRefund)
                {
                    TicketLayoutElementValue = TicketLayoutElementValue + "温馨提示:取货后不支持退货";
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                }

                TicketLayoutElementValue = TicketLayoutElementValue + LF + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + ESC + "j" + Convert.ToChar(10);


                byte[] buff1 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(TicketLayoutElementValue);
                byte[] buff2 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(_cutEpson);
                byte[] b = new byte[buff1.Length + buff2.Length];
                buff1.CopyTo(b, 0);
                buff2.CopyTo(b, buff1.Length);

                return SendCommand(b);
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// 买断会员打印
        /// </summary>
        /// <returns></returns>
        public bool PrintMemberConsume(MemberPrintModel memberPrintModel)
        {
            // Prints one member consumption voucher. Text building starts only after Open
            // succeeds, inside the try block.
            string ESC = Convert.ToChar(0x1B).ToString();
            string GS = Convert.ToChar(0x1D).ToString();
            string LF = Convert.ToChar(0x0A).ToString();
            string FS = Convert.ToChar(0x1C).ToString();
            var TicketLayoutElementValue = "";
            try
            {
                var isSuccess = Open();
                if (!isSuccess)
                {
                    return false;
                }
                // Carries the send result; it is false only when SendCommand fails.
                var mySuccess = true;

                var str = "会员消费凭证";
                TicketLayoutElementValue = ESC + "@";
                // 打印浓度
                TicketLayoutElementValue = TicketLayoutElementValue + ESC + "R" + Convert.ToChar(15);
                // 设置字体(加粗)
                TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(29);

                TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0);
                TicketLayoutElementValue = TicketLayoutElementValue + Convert.ToChar(9);

                TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(0);
                TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0x13) + Convert.ToChar(0);
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + str;
                TicketLayoutElementValue = TicketLayoutElementValue + LF + LF;

                TicketLayoutElementValue = TicketLayoutElementValue +  _leftText + "卡号:" + memberPrintModel.CardNo;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                // A positive ConsumeTimes selects the count-based lines, which print times used
                // and remaining uses. Otherwise the amount and the balance are printed in 元. For
                // example, ConsumeTimes = 1 prints 消费:1次 and ignores ConsumeMoney.
                if (memberPrintModel.ConsumeTimes > 0)
                {
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "消费:" + memberPrintModel.ConsumeTimes + "次";
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "余额:" + memberPrintModel.UsefulBenTickets + "次";
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                }
                else
                {
                    TicketLayoutElementValue = TicketLayoutElementValue +_leftText + "消费:" + memberPrintModel.ConsumeMoney + "元";
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    TicketLayoutElementValue = TicketLayoutElementValue +  _leftText + "余额:" + memberPrintModel.Balance + "元";
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                }
                // Total points are printed whichever branch was taken, followed by a blank line
                // before the order details.
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "总积分:" + memberPrintModel.MemberPoints;
                TicketLayoutElementValue = TicketLayoutElementValue + LF + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "单号:" + memberPrintModel.OrderId;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                // This time format has no zero padding for month and day, unlike the other
                // receipts here.
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "时间:" + DateTime.Now.ToString("yyyy-M-d HH:mm");
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "操作员:" + memberPrintModel.Account;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "操作柜台:" + memberPrintModel.WorkstationName;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;



                // The voucher text and the cut bytes are encoded separately and joined into one
                // job.
                byte[] buff1 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(TicketLayoutElementValue);
                byte[] buff2 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(_cutEpson);
                byte[] b = new byte[buff1.Length + buff2.Length];
                buff1.CopyTo(b, 0);
                buff2.CopyTo(b, buff1.Length);

                var Success = SendCommand(b);
                if (!Success)
                {
                    mySuccess = false;
                }



                return mySuccess;
            }
            finally
            {
                Close();
            }
        }
        /// <summary>
        /// 开卡打印
        /// </summary>
        /// <returns></returns>
        public bool PrintOpenCardInfo(MemberPrintModel memberPrintModel)
        {
            // Prints either a card-issue voucher or, when IsRefund is set, a card-refund voucher.
            // The header is built before the port is opened.
            string ESC = Convert.ToChar(0x1B).ToString();
            string GS = Convert.ToChar(0x1D).ToString();
            string LF = Convert.ToChar(0x0A).ToString();
            string FS = Convert.ToChar(0x1C).ToString();
            var TicketLayoutElementValue = "";
            TicketLayoutElementValue = ESC + "@";
            // 打印浓度
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "R" + Convert.ToChar(15);
            // 设置字体(加粗)
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(29);

            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + Convert.ToChar(9);

            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0x13) + Convert.ToChar(0);
            try
            {
                var isSuccess = Open();
                if (!isSuccess)
                {
                    return false;
                }
                var mySuccess = true;

                var str = "发卡凭证";
                // IsRefund switches the title and, further down, which block of details is
                // printed.
                if (memberPrintModel.IsRefund)
                {
                    str = "退卡凭证";
                }
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + str;
                TicketLayoutElementValue = TicketLayoutElementValue + LF + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "卡号:" + memberPrintModel.CardNo;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "卡类型:" + memberPrintModel.CardTypeName;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "卡政策:" + memberPrintModel.CardPolicy;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                // The issue block shows card cost, membership fee and then a balance line chosen
                // by card type, followed by the open and expiry dates.
                if (!memberPrintModel.IsRefund)
                {
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "工本费:" + memberPrintModel.CardCost + "元";
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "会费:" + memberPrintModel.MembershipFee + "元";
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    // Card types are compared with localized resource strings. A count card shows
                    // remaining uses, the second named type shows no balance line, and any other
                    // type shows the money balance.
                    if (memberPrintModel.CardType == ResourceHelper.ToResourceString("计次卡"))
                    {
                        TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "剩余次数:" + memberPrintModel.UsefulBenTickets + "次";
                        TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    }
                    else if (memberPrintModel.CardType != ResourceHelper.ToResourceString("权益卡"))
                    {
                        TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "卡内余额:" + memberPrintModel.Balance + "元";
                        TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    }
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "开卡时间:" + memberPrintModel.OpenCardDate;
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "有效期至:" + memberPrintModel.ExpireDate;
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                }
                else
                {
                    // The refund block shows the refund amount, the refund method and the current
                    // time as the refund time.
                    TicketLayoutElementValue = TicketLayoutElementValue  + _leftText+ "退卡费用:" + memberPrintModel.RefundMoney + "元";
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "退卡方式:" + memberPrintModel.RefundWay;
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "退卡时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                }
                // Operator and workstation come from memberPrintModel, not from IDataService, for
                // both issue and refund vouchers.
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "操作员:" + memberPrintModel.Account;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "操作柜台:" + memberPrintModel.WorkstationName;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;

                // 走纸并切刀
                TicketLayoutElementValue = TicketLayoutElementValue + ESC + "j" + Convert.ToChar(10);
                byte[] buff1 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(TicketLayoutElementValue);
                byte[] buff2 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(_cutEpson);
                byte[] b = new byte[buff1.Length + buff2.Length];
                buff1.CopyTo(b, 0);
                buff2.CopyTo(b, buff1.Length);
                var Success = SendCommand(b);
                if (!Success)
                {
                    mySuccess = false;
                }

                return mySuccess;
            }
            finally
            {
                Close();
            }
        }
        /// <summary>
        /// 充值打印
        /// </summary>
        /// <returns></returns>
        public bool PrintRechargeInfo(MemberPrintModel memberPrintModel)
        {
            // Prints a recharge voucher from memberPrintModel. The header is built before Open and
            // the body inside the try block.
            string ESC = Convert.ToChar(0x1B).ToString();
            string GS = Convert.ToChar(0x1D).ToString();
            string LF = Convert.ToChar(0x0A).ToString();
            string FS = Convert.ToChar(0x1C).ToString();
            var TicketLayoutElementValue = "";
            TicketLayoutElementValue = ESC + "@";
            // 打印浓度
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "R" + Convert.ToChar(15);
            // 设置字体(加粗)
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(29);

            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + Convert.ToChar(9);

            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0x13) + Convert.ToChar(0);
            try
            {
                var isSuccess = Open();
                if (!isSuccess)
                {
                    return false;
                }
                var mySuccess = true;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "充值凭证";
                TicketLayoutElementValue = TicketLayoutElementValue + LF + LF;

                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "卡号:" + memberPrintModel.CardNo;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "充值:" + memberPrintModel.RechargeMoney + "元";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                // Only the balance line is preceded by a Set_Distance(0) sequence and a tab,
                // unlike the lines around it.
                TicketLayoutElementValue = TicketLayoutElementValue +  LptHelper.Set_Distance(0);
                // Compares CardType with the enum name from CardTypeEnum.METER.ToString(), whereas
                // PrintOpenCardInfo compares with localized resource strings. A match prints
                // remaining uses instead of the money balance.
                if (memberPrintModel.CardType == CardTypeEnum.METER.ToString())
                {
                    TicketLayoutElementValue = TicketLayoutElementValue  + "\t" + _leftText + "剩余次数:" + memberPrintModel.UsefulBenTickets + "次";
                }
                else
                {
                    TicketLayoutElementValue = TicketLayoutElementValue + "\t" + _leftText + "余额:" + memberPrintModel.Balance + "元";
                }
                TicketLayoutElementValue = TicketLayoutElementValue + LF;

                TicketLayoutElementValue = TicketLayoutElementValue +  _leftText + "总积分:" + memberPrintModel.MemberPoints ;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "充值时间:" + memberPrintModel.RechargeDate;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "有效期至:" + memberPrintModel.ExpireDate;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "操作员:" + memberPrintModel.Account;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "操作柜台:" + memberPrintModel.WorkstationName;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;

                // 走纸并切刀
                TicketLayoutElementValue = TicketLayoutElementValue + ESC + "j" + Convert.ToChar(10);
                byte[] buff1 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(TicketLayoutElementValue);
                byte[] buff2 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(_cutEpson);
                byte[] b = new byte[buff1.Length + buff2.Length];
                buff1.CopyTo(b, 0);
                buff2.CopyTo(b, buff1.Length);
                var Success = SendCommand(b);
                if (!Success)
                {
                    mySuccess = false;
                }



                return mySuccess;
            }
            finally
            {
                Close();
            }
        }
        /// <summary>
        /// 会员卡换卡、补卡凭证
        /// </summary>
        /// <returns></returns>
        public bool PrintChangeCard(CardInfoModel oldCardInfoModel, OpenCardInfoModel newCardInfoModel, string orderId, decimal changeFee)
        {
            // Prints a card exchange or replacement voucher that shows the old and new cards side
            // by side.
            string ESC = Convert.ToChar(0x1B).ToString();
            string GS = Convert.ToChar(0x1D).ToString();
            string LF = Convert.ToChar(0x0A).ToString();
            string FS = Convert.ToChar(0x1C).ToString();
            var TicketLayoutElementValue = "";
            // The user and workstation are fetched before the try block, so an exception here
            // leaves the method before any port is opened.
            UserModel user = Container.GetExportedValue<IDataService>().GetUserModel();
            WorkstationModel contWorkstation = Container.GetExportedValue<IDataService>().GetCurrentWorkstationModel();
            TicketLayoutElementValue = ESC + "@";
            // 打印浓度
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "R" + Convert.ToChar(15);
            // 设置字体(加粗)
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(29);

            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + Convert.ToChar(9);

            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0x13) + Convert.ToChar(0);
            try
            {
                var isSuccess = Open();
                if (!isSuccess)
                {
                    return false;
                }
                var mySuccess = true;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "会员卡换卡/补卡凭证";
                TicketLayoutElementValue = TicketLayoutElementValue + LF + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "旧卡号:" + oldCardInfoModel.CardNo;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "旧政策:" + oldCardInfoModel.CardPolicy;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "新卡号:" + newCardInfoModel.CardNo;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "新政策:" + newCardInfoModel.CardPolicy;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "换补卡工本费:" + changeFee + "元";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                // The balance shown is the old card's balance, and it is printed only when the new
                // card type is neither METER nor BENEFIT.
                if (newCardInfoModel.CardType != CardTypeEnum.METER && newCardInfoModel.CardType != CardTypeEnum.BENEFIT)
                {
                    TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "卡余额:" + oldCardInfoModel.Balance + "元";
                    TicketLayoutElementValue = TicketLayoutElementValue + LF;
                }
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "操作员:" + user.Account;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;


                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "操作时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "工作站:" + contWorkstation.WorkstationName;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                // The order number is passed in by the caller and printed as given.
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "订单号:" + orderId;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                // 走纸并切刀
                TicketLayoutElementValue = TicketLayoutElementValue + ESC + "j" + Convert.ToChar(10);

                byte[] buff1 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(TicketLayoutElementValue);
                byte[] buff2 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(_cutEpson);
                byte[] b = new byte[buff1.Length + buff2.Length];
                buff1.CopyTo(b, 0);
                buff2.CopyTo(b, buff1.Length);
            
                var Success = SendCommand(b);
                if (!Success)
                {
                    mySuccess = false;
                }
                return mySuccess;
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// 打印销售信息
        /// </summary>
        /// <param name="model">销售情况</param>
        /// <returns></returns>
        public bool PrintSaleStatus(SalesStatusModel model)
        {
            // Prints a sales summary for the current user's session together with a per-payment
            // breakdown.
            string ESC = Convert.ToChar(0x1B).ToString();
            string GS = Convert.ToChar(0x1D).ToString();
            string LF = Convert.ToChar(0x0A).ToString();
            string FS = Convert.ToChar(0x1C).ToString();
            var TicketLayoutElementValue = "";
            TicketLayoutElementValue = ESC + "@";
            // 打印浓度
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "R" + Convert.ToChar(15);
            // 设置字体(加粗)
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(29);

            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + Convert.ToChar(9);

            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0x13) + Convert.ToChar(0);
            try
            {
                var isSuccess = Open();
                if (!isSuccess)
                {
                    return false;
                }
                var mySuccess = true;
                var user = Container.GetExportedValue<IDataService>().GetUserModel();
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "【销售情况】";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "销售员：" + user.Account;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                // The start time is the user's login time, so the summary covers the period since
                // login as the user model reports it.
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "开始时间：" + user.LoginDateTime.ToString("yyyy-MM-dd HH:mm:ss");
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                // The "C" format uses the current culture's currency symbol and decimals, so the
                // output depends on the machine's culture settings.
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "影票售出：" + model.TicketAmount.ToString("C");
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "影票售出数量：" + model.SaleCount + "张";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "影票退票：" + model.TicketRefundAmount.ToString("C");
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "影票退票数量：" + model.RefundCount + "张";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "卖品售出：" + model.GoodAmount.ToString("C");
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "卖品退货金额：" + model.GoodRefundAmount.ToString("C");
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                // A line of spaces followed by a line feed separates the totals from the breakdown
                // table.
                TicketLayoutElementValue = TicketLayoutElementValue + "                                                      ";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "详细信息               小计";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "----------------------------";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                // With null or empty PaymentItems the table header is still printed, just without
                // rows.
                if (model.PaymentItems.IsNotNullOrEmpty())
                {
                    model.PaymentItems.ForEach(x =>
                    {
                        var name = "";
                        // Payment names are first cut to 10 characters and then padded to 22 byte
                        // columns, so the amount starts at the same column on every row.
                        if (x.PaymentName.Length > 10)
                        {
                            name = x.PaymentName.Substring(0, 10);
                        }
                        else
                        {
                            name = x.PaymentName;
                        }
                        // For example, a two-character Chinese name takes 4 columns under a
                        // double-byte default encoding, so 18 spaces follow and the amount starts
                        // at column 22.
                        TicketLayoutElementValue = TicketLayoutElementValue + _leftText + CutByteString(name, 22);
                        TicketLayoutElementValue = TicketLayoutElementValue + x.Amount + LF;
                    });
                }
                // 走纸并切刀
                TicketLayoutElementValue = TicketLayoutElementValue + ESC + "j" + Convert.ToChar(10);

                byte[] buff1 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(TicketLayoutElementValue);
                byte[] buff2 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(_cutEpson);
                byte[] b = new byte[buff1.Length + buff2.Length];
                buff1.CopyTo(b, 0);
                buff2.CopyTo(b, buff1.Length);
                var Success = SendCommand(b);
                if (!Success)
                {
                    mySuccess = false;
                }


                return mySuccess;
            }
            finally
            {
                Close();
            }
        }
        /// <summary>
        /// 打印卖品销售信息
        /// </summary>
        /// <param name="goods">卖品</param>
        /// <returns></returns>
        public bool PrintGoodSalesStatus(int saleCount, int refundCount, decimal totalAmount, List<GoodSalesDetailModel> goods)
        {
            // Prints a goods sales summary built from the caller's totals and per-good list,
            // headed with the current user's account and login time.
            string ESC = Convert.ToChar(0x1B).ToString();
            string GS = Convert.ToChar(0x1D).ToString();
            string LF = Convert.ToChar(0x0A).ToString();
            string FS = Convert.ToChar(0x1C).ToString();
            var TicketLayoutElementValue = "";
            TicketLayoutElementValue = ESC + "@";
            // 打印浓度
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "R" + Convert.ToChar(15);
            // 设置字体(加粗)
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(29);

            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + Convert.ToChar(9);

            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0x13) + Convert.ToChar(0);
            try
            {
                var isSuccess = Open();
                if (!isSuccess)
                {
                    return false;
                }
                var mySuccess = true;

                var user = Container.GetExportedValue<IDataService>().GetUserModel();
                TicketLayoutElementValue = TicketLayoutElementValue  + _leftText+ "【卖品销售明细】";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "销售员：" + user.Account;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "开始时间：" + user.LoginDateTime.ToString("yyyy-MM-dd HH:mm:ss");
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                // saleCount, refundCount and totalAmount are printed as passed, and nothing here
                // checks them against the goods list.
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "销售和取货数量：" + saleCount;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "退货数量：" + refundCount;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "总金额：" + totalAmount.ToString("C");
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + "                                                      ";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                // The column header spans three lines because its wrapped labels continue under
                // the same columns.
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "卖品名称   销售和  退货  小计";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "          取货数  数量      ";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "          量                 ";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "=============================";
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                // Null or empty goods print only the header block before the feed and cut.
                if (goods.IsNotNullOrEmpty())
                {
                    goods.ForEach(x =>
                    {
                        // The good name is split with StringHelper.SplitString using 5. The first
                        // piece shares the line with the numbers, and the rest follow on their own
                        // lines.
                        List<string> l_name = StringHelper.SplitString(x.GoodName, 5);
                        // Column widths are 11, 7 and 2 byte columns, then the amount. A refund
                        // count of 3 becomes "3 ", while 123 is cut to "12".
                        TicketLayoutElementValue = TicketLayoutElementValue + _leftText + CutByteString(l_name[0], 11);
                        TicketLayoutElementValue = TicketLayoutElementValue + CutByteString(x.SaleCount.ToString(), 7);
                        TicketLayoutElementValue = TicketLayoutElementValue + CutByteString(x.RefundCount.ToString(), 2);
                        TicketLayoutElementValue = TicketLayoutElementValue + x.SaleAmount;
                        TicketLayoutElementValue = TicketLayoutElementValue + LF;
                        if (l_name.Count > 1)
                        {
                            for (int i = 1; i < l_name.Count; i++)
                            {
                                // Continuation pieces are padded to 22 columns on their own lines
                                // and carry no numbers.
                                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + CutByteString(l_name[i], 22);
                                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                            }
                        }
                       
                        
                        // A dashed separator follows every good, including the last.
                        TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "----------------------------";
                        TicketLayoutElementValue = TicketLayoutElementValue + LF;
                    });

                }
                // 走纸并切刀
                TicketLayoutElementValue = TicketLayoutElementValue + ESC + "j" + Convert.ToChar(10);

                byte[] buff1 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(TicketLayoutElementValue);
                byte[] buff2 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(_cutEpson);
                byte[] b = new byte[buff1.Length + buff2.Length];
                buff1.CopyTo(b, 0);
                buff2.CopyTo(b, buff1.Length);
                var Success = SendCommand(b);
                if (!Success)
                {
                    mySuccess = false;
                }

                return mySuccess;
            }
            finally
            {
                Close();
            }
        }
        /// <summary>
        /// 字符串截取
        /// </summary>
        /// <returns></returns>
        public static string CutByteString(string str, int len)
        {
            // Fits a string to len display columns: it is cut when wider and padded with trailing
            // spaces when narrower. A null str throws at Trim.
            string TicketLayoutElementValue = str;
            TicketLayoutElementValue = TicketLayoutElementValue = str;

            // Width is measured with Encoding.Default on the trimmed string, so leading and
            // trailing spaces do not count toward it.
            int StrLen = System.Text.Encoding.Default.GetByteCount(str.Trim());
            int strLen = str.Length;
            int NeedLen = 0;
            int CutLen = 0;

            // Cutting branch: walks the characters and stops at the first one that reaches or
            // passes len columns.
            if (StrLen > len)
            {
                for (int n = 0; n < strLen; n++)
                {
                    // A character with a code above 255 counts as 2 columns and any other as 1,
                    // independent of the encoding used for the width check above.
                    if (System.Convert.ToInt32(str.ToCharArray()[n]) > 255)
                        NeedLen += 2;
                    else
                        NeedLen += 1;

                    // A character that would overshoot is dropped, so the result can be one column
                    // short and is not padded. For example, "可A乐" with len 4 counts 2, 3, then 5,
                    // so the result is "可A" at 3 columns.
                    if (NeedLen > len)
                    {
                        CutLen = n;
                        break;
                    }
                    else if (NeedLen == len)
                    {
                        CutLen = n + 1;
                        break;
                    }
                }
                // With an exact fit, CutLen includes that character. For example, "可乐AB" with len
                // 5 counts 2, 4, 5 and returns "可乐A".
                if (CutLen >= 0) TicketLayoutElementValue = str.Substring(0, CutLen);
            }
            else
            {
                // Padding branch: adds len minus the trimmed width as spaces to the untrimmed
                // string. "AB" with len 4 becomes "AB  ", and " AB" becomes " AB  " because the
                // leading space is not counted.
                int k = len - System.Text.Encoding.Default.GetByteCount(str.Trim());
                for (int j = 0; j < k; j++)
                {
                    TicketLayoutElementValue += " ";
                }
            }
            return TicketLayoutElementValue;
        }

        /// <summary>
        /// 打印第三方消费订单号
        /// </summary>
        /// <param name="thirdPaymentPrintModel"></param>
        /// <returns></returns>
        public bool PrintThirdPayment(ThirdPaymentPrintModel thirdPaymentPrintModel)
        {
            // Prints a payment reference slip whose title, order number and amount all come from
            // thirdPaymentPrintModel.
            string ESC = Convert.ToChar(0x1B).ToString();
            string GS = Convert.ToChar(0x1D).ToString();
            string LF = Convert.ToChar(0x0A).ToString();
            string FS = Convert.ToChar(0x1C).ToString();
            var TicketLayoutElementValue = "";
            TicketLayoutElementValue = ESC + "@";
            // 打印浓度
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "R" + Convert.ToChar(15);
            // 设置字体(加粗)
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(29);

            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + Convert.ToChar(9);

            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "!" + Convert.ToChar(0);
            TicketLayoutElementValue = TicketLayoutElementValue + ESC + "D" + Convert.ToChar(0x13) + Convert.ToChar(0);
            try
            {
                var isSuccess = Open();
                if (!isSuccess)
                {
                    return false;
                }
                var mySuccess = true;
                var user = Container.GetExportedValue<IDataService>().GetUserModel();


                // The title line uses the model's Title as given, with no fallback when it is
                // empty.
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + thirdPaymentPrintModel.Title;
                TicketLayoutElementValue = TicketLayoutElementValue + LF + LF;
                TicketLayoutElementValue = TicketLayoutElementValue  + _leftText+ "订单号:" + thirdPaymentPrintModel.OrdId;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "金额:" + thirdPaymentPrintModel.Money;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
                // The operator comes from the current user in IDataService, and the time is the
                // moment of printing.
                TicketLayoutElementValue = TicketLayoutElementValue + _leftText + "操作员:" + user.Account;
                TicketLayoutElementValue = TicketLayoutElementValue + LF;
               
                TicketLayoutElementValue = TicketLayoutElementValue +_leftText + "时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                TicketLayoutElementValue = TicketLayoutElementValue + LF;

                // 走纸并切刀
                TicketLayoutElementValue = TicketLayoutElementValue + ESC + "j" + Convert.ToChar(10);
                byte[] buff1 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(TicketLayoutElementValue);
                byte[] buff2 = System.Text.Encoding.GetEncoding("GB2312").GetBytes(_cutEpson);
                byte[] b = new byte[buff1.Length + buff2.Length];
                buff1.CopyTo(b, 0);
                buff2.CopyTo(b, buff1.Length);
                var Success = SendCommand(b);
                if (!Success)
                {
                    mySuccess = false;
                }

                return mySuccess;
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// Opens the port, sends the cash drawer bytes and closes again in finally. It returns
        /// false if Open fails, otherwise the result of the byte send.
        /// </summary>
        public bool OpenCashBox()
        {
            try
            {
                var isSuccess = Open();
                if (!isSuccess)
                {
                    return false;
                }

                // Sent through the byte overload, so the bytes from get_CashBoxCommand reach the
                // port unchanged.
                isSuccess = SendCommand(get_CashBoxCommand());

                return isSuccess;
            }
            finally
            {
                Close();
            }
           
        }

        /// <summary>
        /// Builds a new five-byte array on every call and is used only by OpenCashBox.
        /// </summary>
        private byte[] get_CashBoxCommand()
        {
            // Built as bytes directly: GB2312 has no character for 255.
            return new byte[] { 0x1B, (byte)'p', 0, 60, 255 };
        }
        #endregion
    }
}
