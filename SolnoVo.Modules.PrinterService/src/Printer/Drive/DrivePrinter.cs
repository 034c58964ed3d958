/*
 * Renders each kind of slip and report this module prints onto a WPF DrawingVisual in memory, then
 * sends it to the local Windows print queue whose name was given to the constructor. Every public
 * Print method follows the same path: it looks the queue up by exact name and returns false if
 * none matches. Otherwise it builds the visual with a matching private Create method, hands it to
 * PrintDialog.PrintVisual as a separate print job and returns true. Text is laid out by a line
 * counter multiplied by 12 for the y position. Each string is turned into outline geometry through
 * GetTextGeometry. Shared state is limited to the printer name, user settings read once at
 * construction, and the public flags for test mode, layout, orientation and rotation. OpenCashBox
 * bypasses WPF entirely and writes a raw string to the same printer.
 */
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.More;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Priter;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Modules.PrinterService.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SolnoVo.Modules.PrinterService.Printer.Drive
{
    /// <summary>
    /// One printer object serves four roles: tickets, goods receipts, member slips and the cash
    /// box. All of them target the single queue named at construction. The layout and orientation
    /// properties change only the paths that read them, so setting one of them does not affect the
    /// other slip types.
    /// </summary>
    internal class DrivePrinter : ITicketPrinter, IGoodPrinter, ICashBox, IMemberPrinter
    {
        /// <summary>
        /// Set once in the constructor and never changed afterwards. Every queue lookup compares it
        /// with PrintQueue.Name using ordinal, case-sensitive string equality, so a name that
        /// differs only in letter case finds no queue. OpenCashBox also passes it to
        /// RawPrinterHelper.
        /// </summary>
        private string _printerName;
        private string _layoutName;

        /// <summary>
        /// Loaded from the data service when the object is created, so later changes to user
        /// settings are not seen by this instance. Only CreateVisual reads it, for Angle, and it
        /// checks for null before doing so.
        /// </summary>
        private Contract.Models.More.UserSettingModel _userModel;

        /// <summary>
        /// Frees a GDI object handle. CreateVisual uses it to release the HBITMAP that
        /// System.Drawing.Bitmap.GetHbitmap allocates, because that handle is not freed by
        /// disposing the bitmap.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// 是否是打印测试票据
        /// </summary>
        public bool IsPrintTestMode
        {
            // Passed unchanged to TicketLayoutHelper.GetTicketLayout by all three ticket-printing
            // methods. It is not read anywhere else in this class.
            get;set;
        }
        /// <summary>
        /// PrintGoodSaleCheck compares this with the exact string "80" to choose
        /// CreateGoodsVisual80. Any other value, including null or an empty string, selects the
        /// narrower CreateGoodsVisual layout.
        /// </summary>
        public string LayoutName { get; set; }

        public string PrinterName { get; set; }

        /// <summary>
        /// Read only by the three ticket-printing methods, which set PageOrientation.Landscape on
        /// the dialog's PrintTicket before printing. Refund vouchers, goods receipts, reports and
        /// member slips keep the queue's default orientation whatever this holds.
        /// </summary>
        public bool IsTicketLandscape { get; set; }

        /// <summary>
        /// In CreateVisual this rotates tickets by 180 degrees, but only when the user-setting
        /// angle is not in the range 1 to 360. In CreateRefundVoucherVisual it applies a different
        /// transform instead: a 270-degree rotation followed by a shift.
        /// </summary>
        public bool IsRolate180 { get; set; }

        /// <summary>
        /// 照排机
        /// </summary>
        /// <param name="printerName"></param>
        public DrivePrinter(string printerName)
        {
            // Stored without any check. If no installed queue carries this name, every Print
            // method later returns false.
            this._printerName = printerName;
            // Fetches the IDataService export from the shared container at construction time, so
            // the container must already be composed before a DrawingVisual printer is created.
            _userModel = Contract.Global.Container.GetExportedValue<IDataService>().GetUserSettingModel(true);
        }

        /// <summary>
        /// 打印票
        /// </summary>
        /// <param name="ticketOrderInfo"></param>
        /// <param name="ticketInfo"></param>
        /// <param name="ticketLayoutModels">票模板对象。如果为空，则采用预设default定义的布局</param>
        /// <returns>是否成功 </returns>
        public bool PrintTickets(
         TicketOrderInfo ticketOrderInfo,
         TicketInfo ticketInfo,
         List<TicketLayoutModel> ticketLayoutModels)
        {
            // The queue is looked up again on every call rather than cached, so a printer
            // installed or removed while the program runs is seen by the next print.
            LocalPrintServer printServer = new LocalPrintServer();
            // Retrieving collection of local printer on user machine  
            PrintQueueCollection printQueues = printServer.GetPrintQueues();
            // FirstOrDefault returns null when no queue name matches exactly. That null is what
            // drives the false return below.
            PrintQueue pq = printQueues.FirstOrDefault(p => p.Name == this._printerName);
            if (pq != null)
            {
                // The dialog is never shown. It is used only as a carrier for the PrintQueue and
                // PrintTicket, and PrintVisual sends the job straight to the assigned queue
                // without user interaction.
                PrintDialog pd = new PrintDialog();
                // Set before the queue is assigned. The orientation is applied to the dialog's
                // PrintTicket, and nothing in this class reassigns that ticket after the queue
                // changes.
                if (IsTicketLandscape)
                    pd.PrintTicket.PageOrientation = System.Printing.PageOrientation.Landscape;

                pd.PrintQueue = pq;

                // This is the only path that passes caller-supplied layout models. GetTicketLayout
                // receives them together with the "N" argument and the test-mode flag, and returns
                // the list of positioned elements that CreateVisual draws.
                var model = TicketLayoutHelper.GetTicketLayout("N", IsPrintTestMode, ticketOrderInfo, ticketInfo, ticketLayoutModels);
                Visual visual = this.CreateVisual(model);

                //打印出票
                pd.PrintVisual(visual, ticketInfo.TicketNo);
                // True means only that a matching queue was found and PrintVisual returned without
                // throwing. Printer status and job completion are not checked.
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// BuildGeometry converts the glyphs into vector outlines, with the text's top-left corner
        /// placed at (x, y). Every Create method draws text through this with a black fill. The
        /// resulting job therefore contains shapes rather than font glyphs, except where DrawText
        /// is called directly.
        /// </summary>
        public static Geometry GetTextGeometry(FormattedText formattedText, double x, double y)
        {
            // Create a Geometry object based on the text.
            Geometry geometry = formattedText.BuildGeometry(new System.Windows.Point(x, y));

            return geometry;
        }

        /// <summary>
        /// 改成使用Drawing库使用API来创建视觉元素
        /// </summary>
        /// <param name="ticketLayoutModels"></param>
        /// <returns></returns>
        private DrawingVisual CreateVisual(
            List<TicketLayoutModel> ticketLayoutModels)
        {
            // Draws every element of a ticket layout at its model coordinates. After the drawing
            // context closes, it may attach a rotation about the centre of the drawn content. All
            // three ticket paths rely on it.
            DrawingVisual drawingVisual = new DrawingVisual();

            
            // Thickness 0 means the outline stroke adds nothing visible, so glyph size is decided
            // by the black fill alone.
            Pen pen = new Pen(Brushes.Black, 0);

            // Retrieve the DrawingContext in order to create new drawing content.
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
                // Elements are drawn in list order, so where two elements overlap the later one
                // paints over the earlier one. Every element that is not a QR code is treated as
                // text.
                ticketLayoutModels.ForEach(x =>
                {
                    if (x.Element != TicketLayoutElement.QRCode)
                    {
                        // The font family name is fixed here for every text element. Only italic
                        // and bold come from the model. Stretch is always normal.
                        Typeface tf = new Typeface(new FontFamily("黑体"),
                  x.Italic ? FontStyles.Italic : FontStyles.Normal,
                            x.FontBold ? FontWeights.Bold : FontWeights.Normal,
            FontStretches.Normal);
                        // A null ElementValue becomes an empty string, which draws nothing but
                        // still avoids the exception FormattedText throws for null text.
                        FormattedText fm = new FormattedText(x.ElementValue??"",
            System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, tf,
                            x.FontSize, Brushes.Black);
                        // Text wraps at the model width. With MaxTextHeight set, lines that would
                        // go past the model height are not drawn. Trimming.None means cut lines
                        // get no ellipsis.
                        fm.MaxTextWidth = x.Width;
                        fm.MaxTextHeight = x.Height;
                        fm.Trimming = TextTrimming.None;
                        dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(fm, x.X, x.Y));                      
                    }
                    else
                    {
                        // A QR element whose value is null, empty or whitespace is skipped
                        // completely, leaving its area blank instead of encoding an empty payload.
                        if(!string.IsNullOrWhiteSpace(x.ElementValue))
                        {
                            // QRCodeHandler produces a System.Drawing image, which WPF cannot draw
                            // directly. The following steps convert it into a BitmapSource.
                            System.Drawing.Image QRCodeImgReturn = QRCodeHandler.CreateQRCode(x.ElementValue, "Byte", 4, 0, "L");
                            // The image is first redrawn into a 192 by 192 pixel bitmap. Below it
                            // is then placed into a 102 by 102 unit rectangle, so its pixels are
                            // shrunk to fit that space.
                            var bitmap = new System.Drawing.Bitmap(QRCodeImgReturn, 192, 192);
                            // GetHbitmap allocates an unmanaged GDI bitmap. It has to be released
                            // with DeleteObject, which the finally block below does.
                            IntPtr hBitmap = bitmap.GetHbitmap();
                            BitmapSource bitmapSoucre;
                            try
                            {
                                // Int32Rect.Empty takes the whole bitmap, and FromEmptyOptions
                                // keeps its pixel size. The null palette handle leaves palette
                                // handling to the conversion.
                                bitmapSoucre = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                            }
                            finally
                            {
                                // The finally block runs even if the conversion throws, so the GDI
                                // handle, the resized bitmap and the QR image are all released on
                                // both paths. The BitmapSource is drawn only after this cleanup.
                                DeleteObject(hBitmap);
                                bitmap.Dispose();
                                QRCodeImgReturn.Dispose();
                            }
                            // The image's top-left corner sits at the model's X and Y. Its drawn
                            // size is fixed at 102 by 102 units regardless of the layout element's
                            // Width and Height.
                            dc.DrawImage(bitmapSoucre, new Rect(new System.Windows.Point(x.X, x.Y), new System.Windows.Size(102, 102)));
                        }
                    }
                });
            }

            // A saved angle from 1 to 360 takes priority over IsRolate180. Zero, negative or
            // larger values fall back to the 180-degree flag. For example, Angle 90 rotates by 90
            // degrees even when IsRolate180 is true.
            if (_userModel != null && _userModel.Angle > 0 && _userModel.Angle <= 360)
            {
                // The pivot is the centre of the drawn content, not of the page. For content
                // bounds starting at (10, 20) with width 200 and height 100, the pivot is (10 +
                // 100, 20 + 50) = (110, 70).
                var x = drawingVisual.ContentBounds.Location.X + drawingVisual.ContentBounds.Width / 2;
                var y = drawingVisual.ContentBounds.Location.Y + drawingVisual.ContentBounds.Height / 2;

                drawingVisual.Transform = new RotateTransform(_userModel.Angle, x, y);
            }
            else
            {
                // Uses the same content-centre pivot as above, so the ticket turns upside down in
                // place around its own middle.
                if (IsRolate180)
                {
                    var x = drawingVisual.ContentBounds.Location.X + drawingVisual.ContentBounds.Width / 2;
                    var y = drawingVisual.ContentBounds.Location.Y + drawingVisual.ContentBounds.Height / 2;

                    drawingVisual.Transform = new RotateTransform(180, x, y);
                }
            }            

            return drawingVisual;
        }

        /// <summary>
        /// Prints every ticket in the order's TicketBaseInfoList using the default layout, because
        /// null is passed for the layout models. The out list reports which tickets were handed to
        /// the printer.
        /// </summary>
        public bool PrintTickets(TicketOrderInfo ticketOrderInfo, out List<TicketInfo> ticketInfos)
        {
            LocalPrintServer printServer = new LocalPrintServer();
            // Retrieving collection of local printer on user machine  
            PrintQueueCollection printQueues = printServer.GetPrintQueues();
            PrintQueue pq = printQueues.FirstOrDefault(p => p.Name == this._printerName);
            // The out list is created before the queue check, so callers get an empty list rather
            // than null when the printer is not found.
            ticketInfos = new List<TicketInfo>();

            // Returns false here without printing anything.
            if (pq == null)
                return false;
            // One dialog and one orientation setting are reused for every ticket in the order.
            // Each ticket still becomes its own print job, named by its TicketNo.
            PrintDialog printDialog = new PrintDialog();
            if (IsTicketLandscape)
                printDialog.PrintTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
            printDialog.PrintQueue = pq;

            // If the list is empty, no job is sent and the method still returns true with an empty
            // out list.
            foreach (TicketInfo ticketInfo in ticketOrderInfo.TicketBaseInfoList)
            {
                // Passing null for the layout models makes GetTicketLayout use its preset layout,
                // as the first overload's documentation states.
                var model = TicketLayoutHelper.GetTicketLayout("N", IsPrintTestMode, ticketOrderInfo, ticketInfo, null);

                Visual visual = CreateVisual(model);

                //打印出票
                printDialog.PrintVisual(visual, ticketInfo.TicketNo);
                // A ticket is added only after its PrintVisual call has returned. If that call
                // throws for the third ticket, the exception leaves the method and the out list
                // holds only the first two tickets.
                ticketInfos.Add(ticketInfo);
            }
            // True means a matching queue was found and every ticket was submitted.
            return true;
        }

        /// <summary>
        /// Single-ticket form of the overload above. It uses the same preset layout (null layout
        /// models), the same orientation handling and the same job name taken from TicketNo.
        /// </summary>
        public bool PrintTicket(TicketOrderInfo ticketOrderInfo, TicketInfo ticketInfo)
        {
            LocalPrintServer printServer = new LocalPrintServer();
            // Retrieving collection of local printer on user machine  
            PrintQueueCollection printQueues = printServer.GetPrintQueues();
            PrintQueue pq = printQueues.FirstOrDefault(p => p.Name == this._printerName);
            
            if (pq != null)
            {
                PrintDialog printDialog = new PrintDialog();
                if (IsTicketLandscape)
                    printDialog.PrintTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
                printDialog.PrintQueue = pq;

                // The layout is built per call, so the test-mode flag in effect at this moment
                // decides the content.
                var model = TicketLayoutHelper.GetTicketLayout("N", IsPrintTestMode, ticketOrderInfo, ticketInfo, null);
                Visual visual = this.CreateVisual(model);

                //打印出票
                printDialog.PrintVisual(visual, ticketInfo.TicketNo);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 打印退票凭证
        /// </summary>
        /// <param name="ticketOrderInfo"></param>
        /// <param name="items"></param>
        public bool PrintRefundVoucher(TicketOrderInfo ticketOrderInfo, List<TicketInfo> items)
        {
            // Prints one refund voucher per ticket in items, each as a separate job named by its
            // ticket number. Unlike the ticket paths, it never applies landscape orientation.
            LocalPrintServer printServer = new LocalPrintServer();
            // Retrieving collection of local printer on user machine  
            PrintQueueCollection printQueues = printServer.GetPrintQueues();
            PrintQueue pq = printQueues.FirstOrDefault(p => p.Name == this._printerName);
            if (pq != null)
            {
                PrintDialog printDialog = new PrintDialog();
                // No PrintTicket orientation is set here, so the queue's default is used.
                printDialog.PrintQueue = pq;
                // The vouchers share the order-level details from ticketOrderInfo, while the
                // ticket-specific lines come from each item.
                items.ForEach(x =>
                {
                    var visual = CreateRefundVoucherVisual(ticketOrderInfo, x);
                    //打印出票
                    printDialog.PrintVisual(visual, x.TicketNo);
                });
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Lays out a fixed list of labelled lines for one refunded ticket, each at x = 16. The y
        /// position is 12 times a line counter, which also leaves one blank line after the title.
        /// </summary>
        private DrawingVisual CreateRefundVoucherVisual(TicketOrderInfo ticketOrderInfo, TicketInfo ticketInfo)
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            // The operator account is fetched once per voucher from the current user model, not
            // taken from the order.
            var operater = Container.GetExportedValue<IDataService>().GetUserModel().Account;

            // Body lines use 12-point text on a 12-unit line step, while the title alone is drawn
            // at size 14.
            double fontsize = 12;

            Pen pen = new Pen(Brushes.Black, 0);
            // Retrieve the DrawingContext in order to create new drawing content.
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
                Typeface chineseTypeface = new Typeface("黑体");
                // Trace of the counter: the title is drawn at y = 12 × 1 + 8 = 20. The counter
                // then goes to 2 and, for the blank line, to 3, so the film name lands at y = 36.
                // Each later line adds 12, ending with the refund date at y = 144.
                var i = 1;
                var layout = new FormattedText("退票凭证", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, 14, Brushes.Black);
                // The extra 8 units apply only to the title, moving it down by less than one full
                // line.
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(layout, 16, 12 * i + 8));
                i++;

                    //换行
                    i++;
                    var filmName = new FormattedText("影片名称:"+ticketOrderInfo.FilmName,  System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);

                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(filmName, 16, 12 * i));
                    i++;
                    var hall = new FormattedText("影厅:" + ticketOrderInfo.HallName, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);

                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(hall, 16, 12 * i));
                    i++;
                    var ticketNo = new FormattedText("票号:" + ticketInfo.TicketNo,  System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);

                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(ticketNo, 16, 12 * i));
                    i++;
                    // The row and column labels pass through ResourceHelper.ToResourceString,
                    // while the field prefixes such as the seat label are literal strings and are
                    // not looked up.
                    var seat = new FormattedText("座位号:" + ticketInfo.RowName + ResourceHelper.ToResourceString("排") + ticketInfo.ColName + ResourceHelper.ToResourceString("座"),  System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);

                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(seat, 16, 12 * i));
                    i++;
                    var ticketType = new FormattedText("票类:" + ticketInfo.TicketTypeName,  System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);

                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(ticketType, 16, 12 * i));
                    i++;
                    // Price and the fee values are joined to the text through their default string
                    // conversion, so their number formatting follows the current culture.
                    var price = new FormattedText("票价:" + ticketInfo.Price + ResourceHelper.ToResourceString("元"),  System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);

                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(price, 16, 12 * i));
                    i++;
                    // The value-added service line shows the sum of ServiceFee and ChannelFee. For
                    // example, a ServiceFee of 2 and a ChannelFee of 1 print as 3. The parentheses
                    // make the addition happen before the number is appended to the text.
                    var service = new FormattedText("增值服务费:" + (ticketInfo.ServiceFee + ticketInfo.ChannelFee) + ResourceHelper.ToResourceString("元"),  System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);

                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(service, 16, 12 * i));
                    i++;
                    var agent = new FormattedText("网络代售费:" + ticketInfo.AgentFee + ResourceHelper.ToResourceString("元"),  System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);

                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(agent, 16, 12 * i));
                    i++;
                    var oper = new FormattedText("操作人:" + operater,  System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);

                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(oper, 16, 12 * i));
                    i++;
                    // The refund date is the local clock at the moment the voucher is drawn, not a
                    // time taken from the order.
                    var cancelDateTime = new FormattedText("退票日期:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),  System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);

                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cancelDateTime, 16, 12 * i));
            }

            // The transform is chosen after drawing finishes, because ContentBounds is only known
            // once the drawing context has closed.
            if (IsRolate180)
            {
                var x = drawingVisual.ContentBounds.Location.X + drawingVisual.ContentBounds.Width / 2;
                var y = drawingVisual.ContentBounds.Location.Y + drawingVisual.ContentBounds.Height / 2;

                // The transform group applies its children in order: first a 270-degree rotation
                // about the content centre, then a shift of 21 units right and 320 units down.
                var group = new TransformGroup();
                group.Children.Add(new RotateTransform(270, x, y));
                group.Children.Add(new TranslateTransform(21, 320));
                drawingVisual.Transform = group;
            }

            return drawingVisual;
        }

        /// <summary>
        /// 打印销售报表
        /// </summary>
        /// <param name="goodsReportModel"></param>
        public bool PrintSaleInfo(GoodsReportModel goodsReportModel)
        {
            // Prints the goods sales report built by CreateSaleInfoVisual as one job. Returns
            // false without printing when the named queue is missing.
            LocalPrintServer printServer = new LocalPrintServer();
            // Retrieving collection of local printer on user machine  
            PrintQueueCollection printQueues = printServer.GetPrintQueues();
            PrintQueue pq = printQueues.FirstOrDefault(p => p.Name == this._printerName);

            if (pq == null)
                return false;
            PrintDialog printDialog = new PrintDialog();
            printDialog.PrintQueue = pq;

            // The job description passed to PrintVisual is the report's RefundAmount turned into
            // text.
            var visual = CreateSaleInfoVisual(goodsReportModel);
            //打印出票
            printDialog.PrintVisual(visual, goodsReportModel.RefundAmount.ToString());
            // True is returned once PrintVisual has been called. The outcome of the job itself is
            // not checked.
            return true;
        }

        /// <summary>
        /// 打印卖品小票
        /// </summary>
        /// <param name="goodOrderInfoModel"></param>
        /// <param name="isRefund"></param>
        public bool PrintGoodSaleCheck(GoodOrderInfoModel goodOrderInfoModel, bool isRefund, bool isPickGood, bool isReprint = false)
        {
            // Prints one goods receipt. The isRefund, isPickGood and isReprint flags go unchanged
            // to whichever layout LayoutName selects, and the job is named by OrderId.
            LocalPrintServer printServer = new LocalPrintServer();
            // Retrieving collection of local printer on user machine  
            PrintQueueCollection printQueues = printServer.GetPrintQueues();
            PrintQueue pq = printQueues.FirstOrDefault(p => p.Name == this._printerName);

            if (pq != null)
            {
                PrintDialog printDialog = new PrintDialog();
                printDialog.PrintQueue = pq;

                // The wider layout indents every line by 15 units and spreads the columns further
                // apart. It is selected only by the exact string "80".
                if (LayoutName == "80")
                {
                    var visual = CreateGoodsVisual80(goodOrderInfoModel, isRefund, isPickGood, isReprint);
                    printDialog.PrintVisual(visual, goodOrderInfoModel.OrderId);
                }
                else
                {
                    var visual = CreateGoodsVisual(goodOrderInfoModel, isRefund, isPickGood, isReprint);
                    printDialog.PrintVisual(visual, goodOrderInfoModel.OrderId);
                }

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Draws a goods receipt in a narrow layout. The header is followed by an item table, then
        /// the payment lines and totals. Every line starts at x = 0 and moves down 12 units per
        /// counter step. Optional lines, wrapped names and package sub-items each add a step, so
        /// everything after them shifts down.
        /// </summary>
        private static DrawingVisual CreateGoodsVisual(GoodOrderInfoModel goodOrderInfoModel, bool isRefund, bool isPickGood, bool isReprint)
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            double fontSize = 10;

            Pen pen = new Pen(Brushes.Black, 0);
            // Retrieve the DrawingContext in order to create new drawing content.
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {

                Typeface chineseTypeface = new Typeface("黑体");

                // The counter starts at 0, so the first line sits at y = 0. The refund voucher, by
                // contrast, starts at 1.
                int i = 0;

                // Cinema name and operator account come from the current user model at print time.
                var userModel = Container.GetExportedValue<IDataService>().GetUserModel();


                FormattedText sellDate = new FormattedText(userModel.CinemaName, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(sellDate, 0, 12 * i));
                i++;

                string tradeType = "";

                // Later assignments win. A pick-up receipt overrides refund, and refund overrides
                // the order/sale choice. For example, isRefund and isPickGood both true gives the
                // pick-up title.
                tradeType = goodOrderInfoModel.OrderType == SaleGoodMode.Order ? "订货" : "销售";
                if (isRefund)
                    tradeType = "退货";
                if (isPickGood)
                    tradeType = "取货";
                // For a reprint, a marker is appended to the title line, and a reprint time line
                // is added further down.
                FormattedText saleType = new FormattedText(tradeType + "小票" + (isReprint ? "(补打)" : ""), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(saleType, 0, 12 * i));
                i++;
                i++;

                FormattedText operater = new FormattedText("操作员：" + userModel.Account, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(operater, 0, 12 * i));
                i++;

                FormattedText saleNo = new FormattedText("单号：" + goodOrderInfoModel.OrderId, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(saleNo, 0, 12 * i));
                // Only orders of mode SaleGoodMode.Order get the pickup-code line. For those
                // orders the sale date therefore moves from y = 60 to y = 72.
                if (goodOrderInfoModel.OrderType == SaleGoodMode.Order)
                {
                    i++;
                    FormattedText takeGoodNo = new FormattedText("取货号：" + goodOrderInfoModel.PickupCode, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(takeGoodNo, 0, 12 * i));
                }
                i++;
                FormattedText sellDate2 = new FormattedText("销售日期：" + goodOrderInfoModel.GmtSell.ToString("yyyy-MM-dd HH:mm:ss"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(sellDate2, 0, 12 * i));
                // The reprint time is the local clock when drawing, placed just below the original
                // sale date.
                if (isReprint)
                {
                    i++;
                    FormattedText reprintDate = new FormattedText("补打日期：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(reprintDate, 0, 12 * i));
                }
                i++;
                i++;
                

                // The two increments above leave one blank line before the item table.
                FormattedText goodDetailTitle = new FormattedText("==============商品明细==============", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(goodDetailTitle, 0, 12 * i));
                i++;

                FormattedText goodDetailSubtitle = new FormattedText("序号  商品名       单价   数量   小计", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(goodDetailSubtitle, 0, 12 * i));
                i++;
                FormattedText hrLine = new FormattedText("-------------------------------------", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(hrLine, 0, 12 * i));
                // num numbers the items from 1 in list order. isMemberDiscount records whether any
                // item received the star, so the footnote can be added after the loop.
                int num = 0;
                bool isMemberDiscount = false;
                goodOrderInfoModel.GoodsList.ForEach(x =>
                {
                    i++;
                    num++;

                    // Long item names are cut by StringHelper.SplitString, called with 5. The
                    // first piece goes on the item's own row, and each further piece gets its own
                    // line below it at x = 27.
                    var strings = StringHelper.SplitString(x.ItemName,5);

                    var numArray = new FormattedText(num.ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(numArray, 0, 12 * i));

                    var memberCardDiscount = "";
                    // An item is starred only when all of these hold: the payments include a
                    // member-card payment whose code equals PaymentWayCode.MemberCard.ToString(),
                    // the item allows member discount, and it was paid below full price. For
                    // example, a price of 10, a count of 2 and a PayAmount of 18 qualify, while a
                    // PayAmount of 20 does not.
                    if (goodOrderInfoModel.PaymentList != null && goodOrderInfoModel.PaymentList.Exists(y => y.PaymentMethodCode == PaymentWayCode.MemberCard.ToString()) && x.IsMemberCardDiscount && x.PayAmount < x.ItemPrice * x.ItemCount)
                    {
                        memberCardDiscount = "*";
                        isMemberDiscount = true;
                    }

                    var name = new FormattedText(memberCardDiscount + strings[0], System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    name.MaxTextWidth = 68;
                    name.MaxLineCount = 1;
                    name.Trimming = TextTrimming.CharacterEllipsis;
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(name, 27, 12 * i));

                    // The unit price, quantity and amount paid are drawn on the same row as the
                    // name, at x = 98, 130 and 164.
                    var singlePricex = x.ItemPrice;
                    var singlePrice = new FormattedText(singlePricex.ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(singlePrice, 98, 12 * i));

                    var count = new FormattedText(x.ItemCount.ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(count, 130, 12 * i));

                    var cash = new FormattedText(x.PayAmount.ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cash, 164, 12 * i));

                    // The loop runs only when the split produced more than one piece. Each extra
                    // piece moves every later line down by 12 units.
                    for (int j = 1; j < strings.Count; j++)
                    {
                        i++;
                        var name2 = new FormattedText(strings[j], System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                        dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(name2, 27, 12 * i));
                    }

                    //绘制子项
                    if (x.Packages != null && x.Packages.Any())
                    {
                        x.Packages.ForEach(y =>
                        {
                            i++;
                            var name2 = new FormattedText(y.ItemName + "   x"+ y.Count, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                            name2.MaxTextWidth = 140;
                            name2.MaxLineCount = 1;
                            name2.Trimming = TextTrimming.CharacterEllipsis;
                            dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(name2, 27, 12 * i));
                        });
                    }
                });
                // The footnote explaining the star appears once, and only if at least one item was
                // starred.
                if (isMemberDiscount)
                {
                    i++;
                    var memberRemark = new FormattedText("注:\"*\"标记为会员卡打折商品", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(memberRemark, 0, 12 * i));
                }

                // The section header changes to the refund wording when isRefund is true, whatever
                // the order type.
                string stage = "付款明细";
                if (isRefund)
                    stage = "退款明细";
                i++;
                FormattedText payDetailTitle = new FormattedText("--------------" + stage + "--------------", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(payDetailTitle, 0, 12 * i));
                // With a null payment list, only the section header and the separator line are
                // drawn, with no payment lines or totals.
                if (goodOrderInfoModel.PaymentList != null)
                {
                    goodOrderInfoModel.PaymentList.ForEach(x =>
                    {
                        i++;
                        FormattedText payment = new FormattedText(x.PaymentMethodName + ":" + x.PayAmount.ToString() + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                        dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(payment, 0, 12 * i));
                    });
                }


                i++;
                FormattedText payDetailTitle2 = new FormattedText("------------------------------------", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(payDetailTitle2, 0, 12 * i));
                // The totals block depends on the payment list only. An empty but non-null list
                // still prints the totals, with the summed payments showing 0.
                if (goodOrderInfoModel.PaymentList != null)
                {
                    i++;
                    // The total is the sum of PayAmount over the payments, not over the items. The
                    // item count on the same row at x = 130 is the sum of ItemCount over
                    // GoodsList.
                    var chashAccount = goodOrderInfoModel.PaymentList.Sum(x => x.PayAmount); FormattedText cashCount = new FormattedText("合计:" + chashAccount + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cashCount, 0, 12 * i));

                    FormattedText goodCount = new FormattedText("总数:" + goodOrderInfoModel.GoodsList.Sum(x => x.ItemCount) + "件", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(goodCount, 130, 12 * i));

                    i++;
                    FormattedText cashReality = new FormattedText("实收:" + goodOrderInfoModel.CashReality + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cashReality, 0, 12 * i));

                    FormattedText cashChange = new FormattedText("找零:" + goodOrderInfoModel.CashOddChange + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cashChange, 130, 12 * i));
                }
                
                // The closing tip is printed on sale, order and pick-up receipts, and left off
                // refund receipts.
                if (!isRefund)
                {
                    i++;
                    FormattedText tips = new FormattedText("温馨提示:取货后不支持退货", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(tips, 0, 12 * i));
                }
            }
            return drawingVisual;
        }

        /// <summary>
        /// Same structure and rules as CreateGoodsVisual, on a wider grid. Every line starts at x =
        /// 15. Names are split using 7 instead of 5, and the columns sit at 48, 126, 171 and 221.
        /// Longer rule and header strings match the extra width.
        /// </summary>
        private static DrawingVisual CreateGoodsVisual80(GoodOrderInfoModel goodOrderInfoModel, bool isRefund, bool isPickGood, bool isReprint)
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            double fontSize = 10;

            Pen pen = new Pen(Brushes.Black, 0);
            // Retrieve the DrawingContext in order to create new drawing content.
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {

                Typeface chineseTypeface = new Typeface("黑体");

                int i = 0;

                var userModel = Container.GetExportedValue<IDataService>().GetUserModel();


                // The 15-unit left indent is repeated in every draw call of this method, so
                // changing the margin means editing each call.
                FormattedText sellDate = new FormattedText(userModel.CinemaName, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(sellDate, 15, 12 * i));
                i++;

                string tradeType = "";

                tradeType = goodOrderInfoModel.OrderType == SaleGoodMode.Order ? "订货" : "销售";
                if (isRefund)
                    tradeType = "退货";
                if (isPickGood)
                    tradeType = "取货";
                FormattedText saleType = new FormattedText(tradeType + "小票" + (isReprint ? "(补打)" : ""), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(saleType, 15, 12 * i));
                i++;
                i++;

                FormattedText operater = new FormattedText("操作员：" + userModel.Account, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(operater, 15, 12 * i));
                i++;

                FormattedText saleNo = new FormattedText("单号：" + goodOrderInfoModel.OrderId, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(saleNo, 15, 12 * i));
                if (goodOrderInfoModel.OrderType == SaleGoodMode.Order)
                {
                    i++;
                    FormattedText takeGoodNo = new FormattedText("取货号：" + goodOrderInfoModel.PickupCode, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(takeGoodNo, 15, 12 * i));
                }
                i++;
                FormattedText sellDate2 = new FormattedText("销售日期：" + goodOrderInfoModel.GmtSell.ToString("yyyy-MM-dd HH:mm:ss"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(sellDate2, 15, 12 * i));
                if (isReprint)
                {
                    i++;
                    FormattedText reprintDate = new FormattedText("补打日期：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(reprintDate, 15, 12 * i));
                }
                i++;
                i++;


                FormattedText goodDetailTitle = new FormattedText("==================商品明细==================", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(goodDetailTitle, 15, 12 * i));
                i++;

                FormattedText goodDetailSubtitle = new FormattedText("序号    商品名        单价     数量     小计", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(goodDetailSubtitle, 15, 12 * i));
                i++;
                FormattedText hrLine = new FormattedText("---------------------------------------------", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(hrLine, 15, 12 * i));
                int num = 0;
                bool isMemberDiscount = false;
                goodOrderInfoModel.GoodsList.ForEach(x =>
                {
                    i++;
                    num++;

                    // Names are split with 7 here instead of 5, so the same name may wrap onto
                    // fewer lines than in the narrow layout.
                    var strings = StringHelper.SplitString(x.ItemName, 7);

                    var numArray = new FormattedText(num.ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(numArray, 15, 12 * i));

                    var memberCardDiscount = "";
                    if (goodOrderInfoModel.PaymentList != null && goodOrderInfoModel.PaymentList.Exists(y => y.PaymentMethodCode == PaymentWayCode.MemberCard.ToString()) && x.IsMemberCardDiscount && x.PayAmount < x.ItemPrice * x.ItemCount)
                    {
                        memberCardDiscount = "*";
                        isMemberDiscount = true;
                    }

                    // Unlike the narrow layout, the first name piece has no width limit, line
                    // limit or ellipsis. Its length is bounded only by the split.
                    var name = new FormattedText(memberCardDiscount + strings[0], System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(name, 48, 12 * i));

                    var singlePricex = x.ItemPrice;
                    var singlePrice = new FormattedText(singlePricex.ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(singlePrice, 126, 12 * i));

                    var count = new FormattedText(x.ItemCount.ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(count, 171, 12 * i));

                    var cash = new FormattedText(x.PayAmount.ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cash, 221, 12 * i));

                    for (int j = 1; j < strings.Count; j++)
                    {
                        i++;
                        var name2 = new FormattedText(strings[j], System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                        dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(name2, 48, 12 * i));
                    }

                    //绘制子项
                    if (x.Packages != null && x.Packages.Any())
                    {
                        x.Packages.ForEach(y =>
                        {
                            i++;
                            var name2 = new FormattedText(y.ItemName + "   x" + y.Count, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                            // Package lines are cut at 176 units wide, against 140 in the narrow
                            // layout.
                            name2.MaxTextWidth = 176;
                            name2.MaxLineCount = 1;
                            name2.Trimming = TextTrimming.CharacterEllipsis;
                            dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(name2, 48, 12 * i));
                        });
                    }
                });
                if (isMemberDiscount)
                {
                    i++;
                    var memberRemark = new FormattedText("注:\"*\"标记为会员卡打折商品", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(memberRemark, 15, 12 * i));
                }

                string stage = "付款明细";
                if (isRefund)
                    stage = "退款明细";
                i++;
                FormattedText payDetailTitle = new FormattedText("-------------------" + stage + "------------------", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(payDetailTitle, 15, 12 * i));
                if (goodOrderInfoModel.PaymentList != null)
                {
                    goodOrderInfoModel.PaymentList.ForEach(x =>
                    {
                        i++;
                        FormattedText payment = new FormattedText(x.PaymentMethodName + ":" + x.PayAmount.ToString() + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                        dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(payment, 15, 12 * i));
                    });
                }


                i++;
                FormattedText payDetailTitle2 = new FormattedText("---------------------------------------------", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(payDetailTitle2, 15, 12 * i));
                if (goodOrderInfoModel.PaymentList != null)
                {
                    i++;
                    var chashAccount = goodOrderInfoModel.PaymentList.Sum(x => x.PayAmount); FormattedText cashCount = new FormattedText("合计:" + chashAccount + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cashCount, 15, 12 * i));

                    FormattedText goodCount = new FormattedText("总数:" + goodOrderInfoModel.GoodsList.Sum(x => x.ItemCount) + "件", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(goodCount, 171, 12 * i));

                    i++;
                    FormattedText cashReality = new FormattedText("实收:" + goodOrderInfoModel.CashReality + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cashReality, 15, 12 * i));

                    FormattedText cashChange = new FormattedText("找零:" + goodOrderInfoModel.CashOddChange + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cashChange, 171, 12 * i));
                }

                if (!isRefund)
                {
                    i++;
                    FormattedText tips = new FormattedText("温馨提示:取货后不支持退货", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(tips, 15, 12 * i));
                }
            }
            return drawingVisual;
        }

        /// <summary>
        /// Draws the per-item goods sales report: a header, one row per statistic entry, then
        /// totals. Every line is at x = 15, and rows move down 12 units per counter step.
        /// </summary>
        private static DrawingVisual CreateSaleInfoVisual(GoodsReportModel goodsReportModel)
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            double fontSize = 10;

            Pen pen = new Pen(Brushes.Black, 0);
            // Retrieve the DrawingContext in order to create new drawing content.
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {

                Typeface chineseTypeface = new Typeface("黑体");

                int i = 0;

                var userModel = Container.GetExportedValue<IDataService>().GetUserModel();

                FormattedText title = new FormattedText("【用户销售明细】", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(title, 15, 12 * i));
                i++;
                i++;
                FormattedText operater = new FormattedText("操作员：" + userModel.Account, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(operater, 15, 12 * i));
                i++;

                FormattedText endDate = new FormattedText("打印日期：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(endDate, 15, 12 * i));
                i++;

                FormattedText line1 = new FormattedText("======================================", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(line1, 15, 12 * i));
                i++;


                // The spaces in the heading line up the column titles by eye with the values drawn
                // at x = 156, 210 and 256. Changing the font or its size can shift them out of
                // line.
                FormattedText subTitle = new FormattedText("名称                                        销售数        退货数      小计", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(subTitle, 15, 12 * i));
                i++;
                FormattedText line2 = new FormattedText("======================================", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(line2, 15, 12 * i));
                // Each entry takes exactly one row. Names are not split or trimmed here, so a long
                // name can run into the count columns.
                goodsReportModel.GoodsStatisticList.ForEach(x =>
                {
                    i++;
                    var name = new FormattedText(x.ItemName, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(name, 15, 12 * i));

                    var sellCount = new FormattedText(x.SellAndTakeCount.ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface,  fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(sellCount, 156, 12 * i));

                    var refundCount = new FormattedText(x.RefundCount.ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface,  fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(refundCount, 210, 12 * i));

                    var amount = new FormattedText(x.PayAmount.ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface,  fontSize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(amount, 256, 12 * i));
                });
                i++;
                FormattedText line3 = new FormattedText("-------------------------------------------------------------", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(line3, 15, 12 * i));
                i++;
                // The sale and refund totals come from the report model itself, not from summing
                // the rows above.
                FormattedText sellTotal = new FormattedText("销售总数:" + goodsReportModel.SellAndTakeCount + "件", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(sellTotal, 15, 12 * i));
                i++;
                FormattedText refundTotal = new FormattedText("退货总数:" + goodsReportModel.RefundCount + "件", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(refundTotal, 15, 12 * i));
                i++;
                // The total line shows the model's RefundAmount, the same value PrintSaleInfo uses
                // as the job name.
                FormattedText totalAmount = new FormattedText("合计:" + goodsReportModel.RefundAmount + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(totalAmount, 15, 12 * i));
            }
            return drawingVisual;
        }

        #region 会员
        /// <summary>
        /// 打印会员消费情况
        /// </summary>
        /// <param name="memberPrintModel"></param>
        /// <returns></returns>
        public bool PrintMemberConsume(MemberPrintModel memberPrintModel)
        {
            // Prints a member consumption slip as one job named by the card number. Returns false
            // without printing when the queue is missing.
            LocalPrintServer printServer = new LocalPrintServer();
            // Retrieving collection of local printer on user machine  
            PrintQueueCollection printQueues = printServer.GetPrintQueues();
            PrintQueue pq = printQueues.FirstOrDefault(p => p.Name == this._printerName);

            if (pq != null)
            {
                PrintDialog printDialog = new PrintDialog();
                printDialog.PrintQueue = pq;
                var visual = CreateMemberConsumeVisual(memberPrintModel);
                //打印出票
                printDialog.PrintVisual(visual, memberPrintModel.CardNo);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Draws the consumption slip at x = 16. After the title a blank line follows, then the
        /// card number. Next come either count-based or money-based consumption lines, followed by
        /// points, order, time, operator and counter.
        /// </summary>
        private DrawingVisual CreateMemberConsumeVisual(MemberPrintModel memberPrintModel)
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            double fontsize = 12;
            Pen pen = new Pen(Brushes.Black, 0);
            // Retrieve the DrawingContext in order to create new drawing content.
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
                var chineseTypeface = new Typeface("黑体");
                var memberText = "会员消费凭证";
                // Starting the counter at 1 puts the title at y = 12. The two increments that
                // follow put the card number at y = 36.
                var i = 1;
                FormattedText layout = new FormattedText(memberText, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, 14, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(layout, 16, 12 * i));
                i++;
                i++;
                //换行
                FormattedText operater = new FormattedText("卡号:" + memberPrintModel.CardNo, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(operater, 16, 12 * i));
                // A positive ConsumeTimes selects the count-based lines, with the remaining
                // balance taken from UsefulBenTickets. Zero or a negative value selects the money
                // lines built from ConsumeMoney and Balance. Both branches add two lines, so the
                // points line always lands at the same y.
                if (memberPrintModel.ConsumeTimes > 0)
                {
                    i++;
                    FormattedText time = new FormattedText("消费:" + memberPrintModel.ConsumeTimes + "次", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(time, 16, 12 * i));
                    i++;
                    FormattedText cash = new FormattedText("余额:" + memberPrintModel.UsefulBenTickets + "次", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cash, 16, 12 * i));
                }
                else
                {
                    i++;
                    FormattedText cash = new FormattedText("消费:" + memberPrintModel.ConsumeMoney + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cash, 16, 12 * i));
                    i++;
                    FormattedText time = new FormattedText("余额:" + memberPrintModel.Balance + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(time, 16, 12 * i));
                }
                i++;
                
                FormattedText integral = new FormattedText("总积分:" + memberPrintModel.MemberPoints, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(integral, 16, 12 * i));
                i++;
                FormattedText id = new FormattedText("单号:" + memberPrintModel.OrderId, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(id, 16, 12 * i));
                i++;
                // The time is the local clock at drawing time. This format has no leading zeros on
                // month and day, unlike the other slips.
                FormattedText date = new FormattedText("时间:" + DateTime.Now.ToString("yyyy-M-d HH:mm"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(date, 16, 12 * i));
                i++;
                FormattedText account = new FormattedText("操作员:" + memberPrintModel.Account, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(account, 16, 12 * i));
                i++;
                FormattedText cashier = new FormattedText("操作柜台:" + memberPrintModel.WorkstationName, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cashier, 16, 12 * i));
            }
            return drawingVisual;
        }

        /// <summary>
        /// 打印办卡信息
        /// </summary>
        /// <param name="memberPrintModel"></param>
        /// <returns></returns>
        public bool PrintOpenCardInfo(MemberPrintModel memberPrintModel)
        {
            // Prints the card-issue or card-return slip built by CreateOpenCardInfoVisual as one
            // job named by the card number.
            LocalPrintServer printServer = new LocalPrintServer();
            // Retrieving collection of local printer on user machine  
            PrintQueueCollection printQueues = printServer.GetPrintQueues();
            PrintQueue pq = printQueues.FirstOrDefault(p => p.Name == this._printerName);

            if (pq != null)
            {
                PrintDialog printDialog = new PrintDialog();
                printDialog.PrintQueue = pq;
                var visual = CreateOpenCardInfoVisual(memberPrintModel);
                //打印出票
                printDialog.PrintVisual(visual, memberPrintModel.CardNo);

                return true;
            }
            return false;
        }

        /// <summary>
        /// One method serves both card issue and card return. IsRefund selects the title and the
        /// body lines. Card number, type and policy, operator and counter are printed in both
        /// cases.
        /// </summary>
        private DrawingVisual CreateOpenCardInfoVisual(MemberPrintModel memberPrintModel)
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            double fontsize = 12;
            Pen pen = new Pen(Brushes.Black, 0);
            // Retrieve the DrawingContext in order to create new drawing content.
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
                var chineseTypeface = new Typeface("黑体");
                var memberText = "发卡凭证";
                // The same flag decides both the title here and the branch below, so the two
                // always agree.
                if (memberPrintModel.IsRefund)
                    memberText = "退卡凭证";
                var i = 1;
                FormattedText layout = new FormattedText(memberText, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, 14, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(layout, 16, 12 * i));
                i++;
                i++;
                //换行
                FormattedText cardNo = new FormattedText("卡号:" + memberPrintModel.CardNo, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cardNo, 16, 12 * i));
                i++;
                FormattedText cardType = new FormattedText("卡类型:" + memberPrintModel.CardTypeName, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cardType, 16, 12 * i));
                i++;
                FormattedText cardPolicy = new FormattedText("卡政策:" + memberPrintModel.CardPolicy, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cardPolicy, 16, 12 * i));
                // The issue branch prints the card cost, the membership fee, an optional balance
                // line, the open date and the expiry date. The return branch prints the refund
                // amount, the refund method and the current time.
                if (!memberPrintModel.IsRefund)
                {
                    i++;
                    FormattedText cardCost = new FormattedText("工本费:" + memberPrintModel.CardCost + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cardCost, 16, 12 * i));
                    i++;
                    FormattedText membershipFee = new FormattedText("会费:" + memberPrintModel.MembershipFee + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(membershipFee, 16, 12 * i));

                    // CardType is compared with resource-looked-up strings. A count card prints
                    // remaining uses. A benefit card prints neither uses nor balance. Any other
                    // type prints its balance.
                    if (memberPrintModel.CardType == ResourceHelper.ToResourceString("计次卡"))
                    {
                        i++;
                        FormattedText usefulBenTickets = new FormattedText("剩余次数:" + memberPrintModel.UsefulBenTickets + "次", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                        dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(usefulBenTickets, 16, 12 * i));
                    }
                    else if (memberPrintModel.CardType != ResourceHelper.ToResourceString("权益卡"))
                    {
                        i++;
                        FormattedText balance = new FormattedText("卡内余额:" + memberPrintModel.Balance + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                        dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(balance, 16, 12 * i));
                    }

                    i++;
                    FormattedText openCardDate = new FormattedText("开卡时间:" + memberPrintModel.OpenCardDate, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(openCardDate, 16, 12 * i));
                    i++;
                    FormattedText expireDate = new FormattedText("有效期至:" + memberPrintModel.ExpireDate, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(expireDate, 16, 12 * i));
                }
                else
                {
                    // The refund time is taken from the local clock, while the issue branch prints
                    // the open and expiry dates stored in the model.
                    i++;
                    FormattedText refundCost = new FormattedText("退卡费用:" + memberPrintModel.RefundMoney + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(refundCost, 16, 12 * i));
                    i++;
                    FormattedText refundWay = new FormattedText("退卡方式:" + memberPrintModel.RefundWay, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(refundWay, 16, 12 * i));
                    i++;
                    FormattedText refundDate = new FormattedText("退卡时间:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(refundDate, 16, 12 * i));
                }
                i++;
                //换行
                FormattedText operater = new FormattedText("操作员:" + memberPrintModel.Account, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(operater, 16, 12 * i));
                i++;
                FormattedText laneId = new FormattedText("操作柜台:" + memberPrintModel.WorkstationName, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(laneId, 16, 12 * i));
            }
            return drawingVisual;
        }

        /// <summary>
        /// 打印会员卡充值凭证
        /// </summary>
        /// <param name="memberPrintModel"></param>
        /// <returns></returns>
        public bool PrintRechargeInfo(MemberPrintModel memberPrintModel)
        {
            // Prints a recharge slip as one job named by the card number. Returns false when the
            // named queue is not found.
            LocalPrintServer printServer = new LocalPrintServer();
            // Retrieving collection of local printer on user machine  
            PrintQueueCollection printQueues = printServer.GetPrintQueues();
            PrintQueue pq = printQueues.FirstOrDefault(p => p.Name == this._printerName);

            if (pq != null)
            {
                PrintDialog printDialog = new PrintDialog();
                printDialog.PrintQueue = pq;
                var visual = CreateRechargeInfoVisual(memberPrintModel);
                //打印出票
                printDialog.PrintVisual(visual, memberPrintModel.CardNo);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Draws the recharge slip at x = 16. The title has a blank line after it, followed by card
        /// number, recharge amount, and then remaining uses or balance. Points, recharge time,
        /// expiry, operator and counter come last.
        /// </summary>
        private DrawingVisual CreateRechargeInfoVisual(MemberPrintModel memberPrintModel)
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            double fontsize = 12;
            Pen pen = new Pen(Brushes.Black, 0);
            // Retrieve the DrawingContext in order to create new drawing content.
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
                var chineseTypeface = new Typeface("黑体");
                var i = 1;
                FormattedText layout = new FormattedText("充值凭证", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, 14, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(layout, 16, 12 * i));
                i++;
                i++;
                //换行
                FormattedText cardNo = new FormattedText("卡号:" + memberPrintModel.CardNo, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cardNo, 16, 12 * i));
                i++;
                FormattedText recharge = new FormattedText("充值:" + memberPrintModel.RechargeMoney + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(recharge, 16, 12 * i));
                i++;

                // Here CardType is compared with the enum name CardTypeEnum.METER.ToString(),
                // while CreateOpenCardInfoVisual compares it with ResourceHelper strings. Which
                // line appears therefore depends on which form the model's CardType holds. Both
                // branches use the same y, so the later lines do not move.
                if (memberPrintModel.CardType == CardTypeEnum.METER.ToString())
                {
                    FormattedText time = new FormattedText("剩余次数:" + memberPrintModel.UsefulBenTickets + "次", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(time, 16, 12 * i));
                }
                else
                {
                    FormattedText cash = new FormattedText("余额:" + memberPrintModel.Balance + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cash, 16, 12 * i));
                }
                i++;

                FormattedText integral = new FormattedText("总积分:" + memberPrintModel.MemberPoints, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(integral, 16, 12 * i));
                i++;
                FormattedText cardTime = new FormattedText("充值时间:" + memberPrintModel.RechargeDate, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cardTime, 16, 12 * i));
                i++;
                FormattedText expireDate = new FormattedText("有效期至:" + memberPrintModel.ExpireDate, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(expireDate, 16, 12 * i));
                i++;
                FormattedText operater = new FormattedText("操作员:" + memberPrintModel.Account, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(operater, 16, 12 * i));
                i++;
                FormattedText cashier = new FormattedText("操作柜台:" + memberPrintModel.WorkstationName, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cashier, 16, 12 * i));
            }
            return drawingVisual;
        }

        /// <summary>
        /// 挂失换卡
        /// </summary>
        /// <param name="oldCardInfoModel"></param>
        /// <param name="newCardInfoModel"></param>
        /// <param name="orderId"></param>
        /// <param name="changeFee"></param>
        /// <returns></returns>
        public bool PrintChangeCard(CardInfoModel oldCardInfoModel, OpenCardInfoModel newCardInfoModel, string orderId, decimal changeFee)
        {
            // Prints the card change or replacement slip as one job named by the new card number.
            // Returns false when the named queue is not found.
            LocalPrintServer printServer = new LocalPrintServer();
            // Retrieving collection of local printer on user machine  
            PrintQueueCollection printQueues = printServer.GetPrintQueues();
            PrintQueue pq = printQueues.FirstOrDefault(p => p.Name == this._printerName);

            if (pq != null)
            {
                PrintDialog printDialog = new PrintDialog();
                printDialog.PrintQueue = pq;
                var visual = CreateChangeCardVisual(oldCardInfoModel, newCardInfoModel, orderId, changeFee);
                //打印出票
                printDialog.PrintVisual(visual, newCardInfoModel.CardNo);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Draws the old card number and policy, the new card number and policy, the fee, an
        /// optional balance, and the operator, time, workstation and order id, all at x = 16.
        /// </summary>
        private DrawingVisual CreateChangeCardVisual(CardInfoModel oldCardInfoModel, OpenCardInfoModel newCardInfoModel, string orderId, decimal changeFee)
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            double fontsize = 12;
            Pen pen = new Pen(Brushes.Black, 0);

            // Operator and workstation are read from the data service at print time, not passed in
            // by the caller.
            var operater = Container.GetExportedValue<IDataService>().GetUserModel();
            var workstation = Container.GetExportedValue<IDataService>().GetCurrentWorkstationModel();

            // Retrieve the DrawingContext in order to create new drawing content.
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
                var chineseTypeface = new Typeface("黑体");
                var i = 1;
                FormattedText layout = new FormattedText("会员卡换卡/补卡凭证", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, 14, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(layout, 16, 12 * i));
                i++;
                i++;
                //换行
                FormattedText cardInfo = new FormattedText("旧卡号:" + oldCardInfoModel.CardNo, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(cardInfo, 16, 12 * i));
               
                i++;
                FormattedText oldtype = new FormattedText("旧政策:" + oldCardInfoModel.CardPolicy, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(oldtype, 16, 12 * i));
                i++;

                FormattedText newCard = new FormattedText("新卡号:" + newCardInfoModel.CardNo, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(newCard, 16, 12 * i));
                
                i++;
                FormattedText newtype = new FormattedText("新政策:" + newCardInfoModel.CardPolicy, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(newtype, 16, 12 * i));
                i++;

                FormattedText changefee = new FormattedText("换补卡工本费:" + changeFee + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(changefee, 16, 12 * i));
                
                // The balance line appears only when the new card is neither a METER nor a BENEFIT
                // type. Its value is taken from the old card's Balance.
                if (newCardInfoModel.CardType != CardTypeEnum.METER && newCardInfoModel.CardType != CardTypeEnum.BENEFIT)
                {
                    i++;
                    FormattedText balance = new FormattedText("卡余额:" + oldCardInfoModel.Balance + "元", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                    dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(balance, 16, 12 * i));
                }

                i++;
                FormattedText account = new FormattedText("操作员:" + operater.Account, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(account, 16, 12 * i));
                i++;

                FormattedText date = new FormattedText("操作时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(date, 16, 12 * i));
                i++;

                FormattedText lane = new FormattedText("工作站:" + workstation.WorkstationName, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(lane, 16, 12 * i));
                i++;

                FormattedText order = new FormattedText("订单号:" + orderId, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(order, 16, 12 * i));
            }
            return drawingVisual;
        }
        #endregion

        /// <summary>
        /// 打印查询凭证
        /// </summary>
        /// <param name="thirdPaymentPrintModel"></param>
        /// <returns></returns>
        public bool PrintThirdPayment(ThirdPaymentPrintModel thirdPaymentPrintModel)
        {
            // Prints a third-party payment query slip as one job named by its order id. Returns
            // false when the named queue is not found.
            LocalPrintServer printServer = new LocalPrintServer();
            // Retrieving collection of local printer on user machine  
            PrintQueueCollection printQueues = printServer.GetPrintQueues();
            PrintQueue pq = printQueues.FirstOrDefault(p => p.Name == this._printerName);

            if (pq != null)
            {
                PrintDialog printDialog = new PrintDialog();
                printDialog.PrintQueue = pq;
                var visual = CreateThirdPaymentVisual(thirdPaymentPrintModel);
                //打印出票
                printDialog.PrintVisual(visual, thirdPaymentPrintModel.OrdId);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Unlike the other builders, this one is public, so callers can obtain the visual without
        /// printing it. It draws the title, order id, amount, operator and current time.
        /// </summary>
        public DrawingVisual CreateThirdPaymentVisual(ThirdPaymentPrintModel thirdPaymentPrintModel)
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            double fontsize = 12;
            var operater = Container.GetExportedValue<IDataService>().GetUserModel();

            Pen pen = new Pen(Brushes.Black, 0);

            // Retrieve the DrawingContext in order to create new drawing content.
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
                var chineseTypeface = new Typeface("黑体");
                var i = 1;
                // The title text comes entirely from the model. A null Title would make the
                // FormattedText constructor throw.
                FormattedText layout = new FormattedText(thirdPaymentPrintModel.Title, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, 14, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(layout, 16, 12 * i));
                i++;
                i++;
                FormattedText orderId = new FormattedText("订单号:" + thirdPaymentPrintModel.OrdId, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(orderId, 16, 12 * i));
                i++;
                // Money is appended with its default string conversion and no currency unit,
                // unlike the other slips.
                FormattedText money = new FormattedText("金额:" + thirdPaymentPrintModel.Money, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(money, 16, 12 * i));
                i++;

                FormattedText oper = new FormattedText("操作员:" + operater.Account, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(oper, 16, 12 * i));
                i++;
                FormattedText date = new FormattedText("时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontsize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(date, 16, 12 * i));
            }
            return drawingVisual;
        }

        /// <summary>
        /// 销售情况
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool PrintSaleStatus(SalesStatusModel model)
        {
            // Prints the shift sales summary as one job with a fixed job name.
            LocalPrintServer printServer = new LocalPrintServer();
            // Retrieving collection of local printer on user machine  
            PrintQueueCollection printQueues = printServer.GetPrintQueues();
            PrintQueue pq = printQueues.FirstOrDefault(p => p.Name == this._printerName);

            if (pq != null)
            {
                PrintDialog printDialog = new PrintDialog();
                printDialog.PrintQueue = pq;
                var visual = CreateSalesStatusVisual(model);
                //打印出票
                printDialog.PrintVisual(visual, "销售情况");

                return true;
            }
            return false;
        }

        /// <summary>
        /// Prints the goods sales summary from counts, a total and per-item details passed in
        /// directly rather than as one model. It runs as one job with a fixed name.
        /// </summary>
        public bool PrintGoodSalesStatus(int saleCount, int refundCount, decimal totalAmount, List<GoodSalesDetailModel> goods)
        {
            System.Printing.LocalPrintServer printServer = new System.Printing.LocalPrintServer();
            // Retrieving collection of local printer on user machine  
            PrintQueueCollection printQueues = printServer.GetPrintQueues();
            PrintQueue pq = printQueues.FirstOrDefault(p => p.Name == this._printerName);

            if (pq != null)
            {
                PrintDialog printDialog = new PrintDialog();
                printDialog.PrintQueue = pq;
                var visual = CreateGoodSalesStatus(saleCount,refundCount,totalAmount, goods);
                //打印出票
                printDialog.PrintVisual(visual, "卖品销售明细");

                return true;
            }
            return false;
        }

        /// <summary>
        /// Draws the sales summary: seller, login time as the start time, ticket and goods amounts
        /// and counts, then one line per payment method. Lines are at x = 15 and move down 12 units
        /// per step.
        /// </summary>
        private static DrawingVisual CreateSalesStatusVisual(SalesStatusModel model)
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            double fontSize = 10;

            Pen pen = new Pen(Brushes.Black, 0);
            // Retrieve the DrawingContext in order to create new drawing content.
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
                
                Typeface chineseTypeface = new Typeface("黑体");

                int i = 0;

                // The start time printed below is the current user's LoginDateTime, so the slip
                // covers the period since that login.
                var userModel = Container.GetExportedValue<IDataService>().GetUserModel();

                FormattedText title = new FormattedText("【销售情况】", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(title, 15,12 * i));
                i++;
                i++;
                FormattedText operater = new FormattedText("销售员：" + userModel.Account, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(operater, 15, 12 * i));
                i++;

                FormattedText beginDate = new FormattedText("开始时间：" + userModel.LoginDateTime.ToString("yyyy-MM-dd HH:mm:ss"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(beginDate, 15, 12 * i));
                i++;

                // The "C" format uses the current culture's currency symbol and decimal places.
                // For example, 12.5 prints as ¥12.50 under a zh-CN culture.
                FormattedText ticketAmt = new FormattedText("影票售出：" + model.TicketAmount.ToString("C"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(ticketAmt, 15, 12 * i));
                i++;

                FormattedText ticketCount = new FormattedText("影票售出数量：" + string.Format("{0}张", model.SaleCount), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(ticketCount, 15, 12 * i));
                i++;

                FormattedText ticketRefundAmt = new FormattedText("影票退票：" + model.TicketRefundAmount.ToString("C"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                // These lines use DrawText, which draws real glyphs, while neighbouring lines fill
                // outline geometry. Both place the text's top-left corner at the given point, so
                // the lines still align.
                dc.DrawText(ticketRefundAmt, new System.Windows.Point(15, 12 * i));
                i++;

                FormattedText ticketRefundCount = new FormattedText("影票退票数量：" + string.Format("{0}张", model.RefundCount), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawText(ticketRefundCount, new System.Windows.Point(15, 12 * i));
                i++;

                FormattedText goodAmt = new FormattedText("卖品售出：" + model.GoodAmount.ToString("C"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(goodAmt, 15, 12 * i));
                i++;

                FormattedText goodRefundAmt = new FormattedText("卖品退货金额：" + model.GoodRefundAmount.ToString("C"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(goodRefundAmt, 15, 12 * i));
                i++;

                i++;
                FormattedText subTitle = new FormattedText("详细信息                       小计", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawText(subTitle, new System.Windows.Point(15, 12 * i));
                i++;
                FormattedText line = new FormattedText("-----------------------------------", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawText(line, new System.Windows.Point(15, 12 * i));

                // When PaymentItems is null or empty, the header and rule are still drawn but no
                // payment lines follow.
                if (model.PaymentItems.IsNotNullOrEmpty())
                {
                    model.PaymentItems.ForEach(p =>
                    {

                        i++;
                        FormattedText name = new FormattedText(p.PaymentName, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                        dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(name, 15, 12 * i));

                        FormattedText amt = new FormattedText(p.Amount.ToString("C"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                        // The amount column is drawn at x = 126, on the same row as the payment
                        // name.
                        dc.DrawText(amt, new System.Windows.Point(126, 12 * i));
                    });
                }
            }
            return drawingVisual;
        }

        /// <summary>
        /// Draws the goods sales summary. The totals are followed by a table only when goods holds
        /// entries. Each item takes its split name lines plus a rule line, and the whole layout is
        /// at x = 15 with 12 units per line.
        /// </summary>
        private static DrawingVisual CreateGoodSalesStatus(int saleCount, int refundCount, decimal totalAmount, List<GoodSalesDetailModel> goods)
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            double fontSize = 10;

            Pen pen = new Pen(Brushes.Black, 0);
            // Retrieve the DrawingContext in order to create new drawing content.
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {

                Typeface chineseTypeface = new Typeface("黑体");

                int i = 0;

                var userModel = Container.GetExportedValue<IDataService>().GetUserModel();

                FormattedText title = new FormattedText("【卖品销售明细】", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(title, 15, 12 * i));
                i++;
                i++;
                FormattedText operater = new FormattedText("销售员：" + userModel.Account, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(operater, 15, 12 * i));
                i++;

                FormattedText beginDate = new FormattedText("开始时间：" + userModel.LoginDateTime.ToString("yyyy-MM-dd HH:mm:ss"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(beginDate, 15, 12 * i));
                i++;

                FormattedText ticketAmt = new FormattedText("销售和取货数量：" + saleCount.ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(ticketAmt, 15, 12 * i));
                i++;

                FormattedText ticketCount = new FormattedText("退货数量：" + refundCount, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(ticketCount, 15, 12 * i));
                i++;

                FormattedText TotalAmt = new FormattedText("总金额：" + totalAmount.ToString("C"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                dc.DrawGeometry(Brushes.Black, pen, GetTextGeometry(TotalAmt, 15, 12 * i));      
                i++;
                // An empty or null goods list leaves the slip ending after the total amount line.
                if (goods.IsNotNullOrEmpty())
                {
                    i++;
                    // The column headings are wrapped by hand over three lines so that they fit
                    // narrow paper. Together the three lines read as one heading over the columns
                    // at x = 76, 106 and 146.
                    FormattedText subTitle = new FormattedText("卖品名称    销售和  退货      小计", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawText(subTitle, new System.Windows.Point(15, 12 * i));
                    i++;
                    FormattedText subTitle2 = new FormattedText("                 取货数  数量          ", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawText(subTitle2, new System.Windows.Point(15, 12 * i));
                    i++;
                    FormattedText subTitle3 = new FormattedText("                 量                    ", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawText(subTitle3, new System.Windows.Point(15, 12 * i));
                    i++;

                    FormattedText line = new FormattedText("======================", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                    dc.DrawText(line, new System.Windows.Point(15, 12 * i));
                    // Each good uses at least two lines: its row, then a dashed rule. Every extra
                    // name piece adds one more line between them.
                    goods.ForEach(p =>
                    {
                        
                        i++;
                        // Names are split using 5, as in the narrow receipt layout. The first
                        // piece shares the row with the counts and amount.
                        var strings = StringHelper.SplitString(p.GoodName, 5);

                        FormattedText name = new FormattedText(strings[0], System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                        dc.DrawText(name, new System.Windows.Point(15, 12 * i));

                        FormattedText saleCountText = new FormattedText(p.SaleCount.ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                        dc.DrawText(saleCountText, new System.Windows.Point(76, 12 * i));

                        FormattedText refundCountText = new FormattedText(p.RefundCount.ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                        dc.DrawText(refundCountText, new System.Windows.Point(106, 12 * i));

                        FormattedText amount = new FormattedText(p.SaleAmount.ToString("C"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                        dc.DrawText(amount, new System.Windows.Point(146, 12 * i));
                         
                        if (strings.Count > 1)
                        {
                            for (int j = 1; j < strings.Count; j++)
                            {
                                i++;
                                FormattedText name2 = new FormattedText(strings[j], System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                                dc.DrawText(name2, new System.Windows.Point(15, 12 * i));
                            }
                        }
                        // The rule is drawn after each good, including the last, so the table ends
                        // with a dashed line.
                        i++;
                        FormattedText line2 = new FormattedText("-----------------------------------", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, chineseTypeface, fontSize, Brushes.Black);
                        dc.DrawText(line2, new System.Windows.Point(15, 12 * i));
                    });
                }
            }
            return drawingVisual;
        }

        /// <summary>
        /// Sends the command string directly to the printer by name through RawPrinterHelper,
        /// without using WPF or a print queue lookup, and returns that helper's result.
        /// </summary>
        public bool OpenCashBox()
        {
            return RawPrinterHelper.SendStringToPrinter(_printerName, CashBoxCommand);
        }

        /// <summary>
        /// The string is rebuilt on every read from fixed character codes. Every character has a
        /// code below 256, so each fits in one byte if the helper writes one byte per character.
        /// </summary>
        private string CashBoxCommand
        {
            get
            {
                var command = "";

                #region 二进制的命令

                // The earlier empty assignment is always replaced here. The sequence is built from
                // explicit char casts so that the zero and high-value codes can appear in the
                // string.
                command = (char)27 + "p" + (char)0 + (char)60 + (char)255;
                #endregion

                return command;
            }

        }
    }
}
