/*
 * Prints tickets, goods receipts, member-card vouchers, refund vouchers and sales summaries to a
 * named Windows printer through System.Drawing.Printing, and opens a cash drawer by sending a raw
 * control string. Each print method builds a new PrintDocument bound to the printer name passed to
 * the constructor, attaches a PrintPage handler, and calls Print, which raises that handler to
 * draw one page. Receipt-style handlers draw text rows at a fixed 16-unit pitch. Ticket handlers
 * draw positioned elements from TicketLayoutHelper, with QR elements rendered as images by
 * QRCodeHandler. Operator and workstation details come from the IDataService exported by
 * Container, and the print methods return true once Print has returned.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Infrastructure.Helper;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Modules.PrinterService.Helper;
using SolnoVo.Contract.Models.Priter;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.More;
using ThoughtWorks.QRCode.Codec;
using System.Drawing;

namespace SolnoVo.Modules.PrinterService.Printer.Drive
{
    /// <summary>
    /// Serves four printer roles over one printer name. Each print call is independent of the
    /// others; the only shared state is the printer name, the layout and test-mode properties, and
    /// the two ticket fields read by DriverDocument_PrintPage.
    /// </summary>
    class DrivePrinterWinForm : ITicketPrinter, IGoodPrinter, ICashBox, IMemberPrinter
    {
        /// <summary>
        /// Set once by the constructor and used as PrinterSettings.PrinterName by every print job
        /// in this class.
        /// </summary>
        private string _printerName;
        private string _layoutName;
        /// <summary>
        /// _ticketOrderInfo and _ticketInfos are read only by DriverDocument_PrintPage, which takes
        /// tickets from the front of _ticketInfos and removes them one per page.
        /// </summary>
        private TicketOrderInfo _ticketOrderInfo;
        private List<TicketInfo> _ticketInfos;

        public DrivePrinterWinForm(string printerName)
        {
            _printerName = printerName;
        }

        #region IPrinter

        /// <summary>
        /// Bypasses PrintDocument and passes the drawer command straight to the printer, returning
        /// whatever RawPrinterHelper reports instead of a fixed true.
        /// </summary>
        public bool OpenCashBox()
        {
            return RawPrinterHelper.SendStringToPrinter(_printerName, CashBoxCommand);
        }

        string CashBoxCommand
        {
            get
            {
                // Builds the command as a five-character string: the escape character, the letter
                // p, and three characters from fixed code points. It goes to the printer
                // unchanged, so editing any character changes what the device receives.
                string command = "";
                //OPEN the Cash Drawer using printer command
                command = (char)27 + "p" + (char)0 + (char)60 + (char)255;
                return command;     
            }
        }

        public bool PrintOpenCardInfo(Contract.Models.Member.MemberPrintModel memberPrintModel)
        {
            // Every voucher here uses the same setup: a fresh PrintDocument per call,
            // StandardPrintController so no print-progress dialog appears, the constructor's
            // printer name, and a document name that labels the job in the print queue, here the
            // card number.
            PrintDocument pd = new PrintDocument();
            pd.PrintController = new StandardPrintController();
            pd.PrinterSettings.PrinterName = _printerName;
            pd.DocumentName = memberPrintModel.CardNo;
            pd.PrintPage +=
                (sender, e) =>
                {
                    // Font and brush are created inside the handler, which runs during pd.Print
                    // below, so each PrintPage event gets its own.
                    var font = new Font("黑体", 8, FontStyle.Regular);
                    var myBrush = new SolidBrush(System.Drawing.Color.Black);
                    // i is the 1-based row number and each row is drawn at y = 16 * i in a 300 by
                    // 32 box, so row 1 sits at y 16 and row 4 at y 64.
                    int i = 1;
                    //横坐标x，纵坐标  y，width(宽度)
                    var document = "发卡凭证";
                    // A refund changes the heading here and also switches the body to the refund
                    // branch below; the card number, type and policy rows are shared by both.
                    if (memberPrintModel.IsRefund) { document = "退卡凭证"; }
                    e.Graphics.DrawString(document, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("卡号:" + memberPrintModel.CardNo, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("卡类型:" + memberPrintModel.CardTypeName, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("卡政策:" + memberPrintModel.CardPolicy, font, myBrush, new RectangleF(0, 16 * i, 300, 32));

                    if (!memberPrintModel.IsRefund)
                    {
                        i++;
                        e.Graphics.DrawString("工本费:" + memberPrintModel.CardCost + "元", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        i++;
                        e.Graphics.DrawString("会费:" + memberPrintModel.MembershipFee + "元", font, myBrush, new RectangleF(0, 16 * i, 300, 32));

                        // Card type is compared with localized strings from ResourceHelper. A 计次卡
                        // card shows remaining uses, a type that is neither 计次卡 nor 权益卡 shows the
                        // balance, and a 权益卡 card shows neither. For a balance card the rows are
                        // title, number, type, policy, cost, fee, balance, open date, expiry,
                        // operator and counter, putting the counter on row 11 at y 176.
                        if (memberPrintModel.CardType == ResourceHelper.ToResourceString("计次卡"))
                        {
                            i++;
                            e.Graphics.DrawString("剩余次数:" + memberPrintModel.UsefulBenTickets + "次", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        }
                        else if (memberPrintModel.CardType != ResourceHelper.ToResourceString("权益卡"))
                        {
                            i++;
                            e.Graphics.DrawString("卡内余额:" + memberPrintModel.Balance + "元", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        }
                        i++;
                        e.Graphics.DrawString("开卡时间:" + memberPrintModel.OpenCardDate, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        i++;
                        e.Graphics.DrawString("有效期至:" + memberPrintModel.ExpireDate, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    }
                    else
                    {
                        // Refund vouchers leave out fees, balance and dates and show the refund
                        // amount, the refund method and the current time instead, so with the
                        // shared header and footer they use 9 rows.
                        i++;
                        e.Graphics.DrawString("退卡费用:" + memberPrintModel.RefundMoney + "元", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        i++;
                        e.Graphics.DrawString("退卡方式:" + memberPrintModel.RefundWay, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        i++;
                        // The refund time is the moment the page is drawn, not a value from the
                        // model.
                        e.Graphics.DrawString("退卡时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm"), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    }


                    i++;
                    e.Graphics.DrawString("操作员:" + memberPrintModel.Account, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("操作柜台:" + memberPrintModel.WorkstationName, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                };
            // Print raises PrintPage and the lambda above draws the page; e.HasMorePages is never
            // set, so the job is a single page.
            pd.Print();
            // The result does not depend on the print outcome, so failures reach the caller only
            // as exceptions from Print.
            return true;
        }

        /// <summary>
        /// Prints a recharge voucher with the amount, policy, remaining uses or balance, points,
        /// recharge and expiry dates, and the operator and counter.
        /// </summary>
        public bool PrintRechargeInfo(Contract.Models.Member.MemberPrintModel memberPrintModel)
        {
            PrintDocument pd = new PrintDocument();
            pd.PrintController = new StandardPrintController();
            pd.PrinterSettings.PrinterName = _printerName;
            pd.DocumentName = memberPrintModel.CardNo;
            pd.PrintPage +=
                (sender, e) =>
                {
                    var font = new Font("黑体", 8, FontStyle.Regular);
                    var myBrush = new SolidBrush(System.Drawing.Color.Black);
                    int i = 1;
                    //横坐标x，纵坐标  y，width(宽度)
                    var document = "充值凭证";
                    e.Graphics.DrawString(document, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("卡号:" + memberPrintModel.CardNo, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("充值:" + memberPrintModel.RechargeMoney + "元", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("卡政策:" + memberPrintModel.CardPolicy, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    // Unlike PrintOpenCardInfo, the type here is compared with the METER enum name
                    // through ToString. A METER card shows remaining uses and every other value
                    // shows the balance, so no type skips both rows.
                    if (memberPrintModel.CardType == CardTypeEnum.METER.ToString())
                    {
                        e.Graphics.DrawString("剩余次数:" + memberPrintModel.UsefulBenTickets + "次", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    }
                    else
                    {
                        e.Graphics.DrawString("卡内余额:" + memberPrintModel.Balance + "元", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    }
                    i++;
                    e.Graphics.DrawString("总积分:" + memberPrintModel.MemberPoints, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("充值时间:" + memberPrintModel.RechargeDate, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("有效期至:" + memberPrintModel.ExpireDate, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("操作员:" + memberPrintModel.Account, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("操作柜台:" + memberPrintModel.WorkstationName, font, myBrush, new RectangleF(0, 16 * i, 300, 32));

                };
            pd.Print();
            return true;
        }

        /// <summary>
        /// Prints a consumption voucher. It chooses between count-based and money-based consumption
        /// rows, then shows points, order id, time, operator and counter.
        /// </summary>
        public bool PrintMemberConsume(Contract.Models.Member.MemberPrintModel memberPrintModel)
        {
            PrintDocument pd = new PrintDocument();
            pd.PrintController = new StandardPrintController();
            pd.PrinterSettings.PrinterName = _printerName;
            pd.DocumentName = memberPrintModel.CardNo;
            pd.PrintPage +=
                (sender, e) =>
                {
                    var font = new Font("黑体", 8, FontStyle.Regular);
                    var myBrush = new SolidBrush(System.Drawing.Color.Black);
                    int i = 1;
                    //横坐标x，纵坐标  y，width(宽度)
                    var document = "会员消费凭证";

                    e.Graphics.DrawString(document, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("卡号:" + memberPrintModel.CardNo, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("充值:" + memberPrintModel.RechargeMoney + "元", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("卡政策:" + memberPrintModel.CardPolicy, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    // ConsumeTimes above zero selects count-based rows: with ConsumeTimes 2 the
                    // row reads 消费:2次 and the next row shows UsefulBenTickets in 次. Zero or less
                    // falls through to ConsumeMoney and Balance in 元.
                    if (memberPrintModel.ConsumeTimes > 0)
                    {
                        e.Graphics.DrawString("消费:" + memberPrintModel.ConsumeTimes + "次", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        i++;
                        e.Graphics.DrawString("余额:" + memberPrintModel.UsefulBenTickets + "次", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    }
                    else
                    {
                        e.Graphics.DrawString("消费:" + memberPrintModel.ConsumeMoney + "元", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        i++;
                        e.Graphics.DrawString("余额:" + memberPrintModel.Balance + "元", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    }
                    i++;
                    e.Graphics.DrawString("总积分:" + memberPrintModel.MemberPoints, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("单号:" + memberPrintModel.OrderId, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    // The time is taken when the page is drawn. This format leaves month and day
                    // without leading zeros, unlike the yyyy-MM-dd used by the other vouchers.
                    e.Graphics.DrawString("时间:" + (DateTime.Now.ToString("yyyy-M-d HH:mm")), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("操作员:" + memberPrintModel.Account, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("操作柜台:" + memberPrintModel.WorkstationName, font, myBrush, new RectangleF(0, 16 * i, 300, 32));

                };
            pd.Print();
            return true;

        }

        /// <summary>
        /// 换补卡凭证
        /// </summary>
        public bool PrintChangeCard(Contract.Models.Member.CardInfoModel oldCardInfoModel, Contract.Models.Member.OpenCardInfoModel newCardInfoModel, string orderId, decimal changeFee)
        {
            // Names the job after the new card number, so it can be told apart from the old card's
            // jobs in the queue.
            PrintDocument pd = new PrintDocument();
            pd.PrintController = new StandardPrintController();
            pd.PrinterSettings.PrinterName = _printerName;
            pd.DocumentName = newCardInfoModel.CardNo;
            // User and workstation are fetched from the IDataService exported by Container before
            // Print runs, and the handler reads them from the closure.
            UserModel userModel = Container.GetExportedValue<IDataService>().GetUserModel();
            WorkstationModel worktationModel = Container.GetExportedValue<IDataService>().GetCurrentWorkstationModel();
            pd.PrintPage +=
                (sender, e) =>
                {
                    var font = new Font("黑体", 8, FontStyle.Regular);
                    var myBrush = new SolidBrush(System.Drawing.Color.Black);
                    int i = 1;
                    //横坐标x，纵坐标  y，width(宽度)
                    var document = "会员卡换卡/补卡凭证";
                    e.Graphics.DrawString(document, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("旧卡号:" + oldCardInfoModel.CardNo, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("旧政策:" + oldCardInfoModel.CardPolicy, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("新卡号:" + newCardInfoModel.CardNo, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("新政策:" + newCardInfoModel.CardPolicy, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("换补卡工本费:" + changeFee + "元", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    // The balance row shows the old card's balance and is drawn only when the new
                    // card's type is neither METER nor BENEFIT. Here CardType is compared as an
                    // enum value rather than as a string.
                    if (newCardInfoModel.CardType != CardTypeEnum.METER && newCardInfoModel.CardType != CardTypeEnum.BENEFIT)
                    {
                        i++;
                        e.Graphics.DrawString("卡余额:" + oldCardInfoModel.Balance + "元", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    }

                    i++;
                    // Operator and workstation come from the data service, not from the card
                    // models, unlike the other member vouchers.
                    e.Graphics.DrawString("操作员:" + userModel.Account, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("操作时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm"), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("工作站:" + worktationModel.WorkstationName, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i++;
                    e.Graphics.DrawString("订单号:" + orderId, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                };
            pd.Print();
            return true;

        }


        /// <summary>
        /// Passed to TicketLayoutHelper.GetTicketLayout by both ticket drawing paths; what test
        /// mode changes is decided inside that helper.
        /// </summary>
        public bool IsPrintTestMode
        {
            get;
            set;
        }

        public string LayoutName
        {
            get;
            set;
        }

        #endregion

        #region IGoodPrinter

        /// <summary>
        /// Explicit interface properties each keep their own backing storage, so this name,
        /// ITicketPrinter.PrinterName and _printerName are independent. The print jobs in this
        /// class read only _printerName.
        /// </summary>
        string IGoodPrinter.PrinterName
        {
            get;
            set;
        }

        /// <summary>
        /// Prints a goods receipt: header rows, one block per item with a wrapped name and package
        /// lines, an optional member-discount note, the payment or refund list, totals and change,
        /// and a closing tip on non-refund receipts. isRefund and isPickGood set the title,
        /// isRefund also sets the payment heading and controls the tip, and isReprint adds a
        /// reprint marker and a reprint time.
        /// </summary>
        public bool PrintGoodSaleCheck(GoodOrderInfoModel goodOrderInfoModel, bool isRefund, bool isPickGood, bool isReprint = false)
        {
            PrintDocument pd = new PrintDocument();
            pd.PrintController = new StandardPrintController();
            pd.PrinterSettings.PrinterName = _printerName;
            pd.DocumentName = goodOrderInfoModel.OrderId;
            pd.PrintPage += new PrintPageEventHandler(
                (sender, e) =>
                {
                    var font = new Font("黑体", 8, FontStyle.Regular);
                    var myBrush = new SolidBrush(System.Drawing.Color.Black);
                    int i = 1;
                    // The user is looked up inside the handler, so the cinema name and operator
                    // are read while the page is drawn during Print.
                    UserModel userModel = Container.GetExportedValue<IDataService>().GetUserModel();
                    e.Graphics.DrawString(userModel.CinemaName, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    // Title precedence runs pick-up over refund over order type. With isRefund and
                    // isPickGood both true the title is 取货小票. With neither, an Order gives 订货 and
                    // any other type gives 销售.
                    var strMsg = goodOrderInfoModel.OrderType == SaleGoodMode.Order ? "订货" : "销售";
                    if (isRefund)
                    {
                        strMsg = "退货";
                    }
                    if (isPickGood)
                    {
                        strMsg = "取货";
                    }
                    i += 1;
                    //横坐标x，纵坐标  y，width(宽度)
                    e.Graphics.DrawString(strMsg + "小票" + (isReprint ? "(补打)" : ""), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i += 1;
                    e.Graphics.DrawString("操作员：" + userModel.Account, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i += 1;
                    e.Graphics.DrawString("单号：" + goodOrderInfoModel.OrderId, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    // The pickup code row is added only for Order-type receipts, and it shifts
                    // every later row down by one.
                    if (goodOrderInfoModel.OrderType == Contract.Models.Good.SaleGoodMode.Order)
                    {
                        i += 1;
                        e.Graphics.DrawString("取货号：" + goodOrderInfoModel.PickupCode, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    }
                    i += 1;
                    e.Graphics.DrawString("销售日期：" + goodOrderInfoModel.GmtSell.ToString("yyyy-MM-dd HH:mm:ss"), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    // A reprint keeps the original sale time on the row above and adds the current
                    // time on its own row.
                    if (isReprint)
                    {
                        i += 1;
                        e.Graphics.DrawString("补打日期：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    }
                    i += 1;
                    e.Graphics.DrawString("==========商品明细==========", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i+=1;
                    // The headings are plain spaced text, while the item cells below are placed by
                    // x offset at 0, 20, 88, 117 and 150. Moving a column therefore means
                    // adjusting the heading spaces by eye.
                    e.Graphics.DrawString("序号 商品名   单价  数量 小计", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i += 1;
                    e.Graphics.DrawString("----------------------------", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    // num numbers items from 1. isMemberDiscount remembers whether any item got a
                    // star, so the footnote is printed once, after the whole list.
                    int num = 0;
                    bool isMemberDiscount = false;
                    // GoodsList is dereferenced without a null check. A null PaymentList marks no
                    // item, as the payment section below also allows.
                    goodOrderInfoModel.GoodsList.ForEach(x =>
                    {
                        // i and num are captured by these lambdas, so increments inside ForEach
                        // and the nested package loop advance the shared row counter that the
                        // later sections continue from.
                        i += 1;
                        num += 1;
                        // SplitString is called with 5 and piece 0 goes on the item row, so it
                        // must return at least one element for list[0] to exist.
                        var list = StringHelper.SplitString(x.ItemName, 5);
                        e.Graphics.DrawString(num.ToString(), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        var memberDiscount = "";
                        // A star needs all four conditions: a payment list exists, it has a
                        // payment whose code is MemberCard, the item is flagged for member-card
                        // discount, and PayAmount is below ItemPrice * ItemCount. Price 10, count
                        // 2 and paid 18 gives a star; paid 20 does not.
                        if (goodOrderInfoModel.PaymentList != null && goodOrderInfoModel.PaymentList.Exists(y => y.PaymentMethodCode == Contract.Models.Pay.PaymentWayCode.MemberCard.ToString()) && x.IsMemberCardDiscount && x.PayAmount < x.ItemPrice * x.ItemCount)
                        {
                            memberDiscount = "*";
                            isMemberDiscount = true;
                        }
                        // The name cell is 70 wide and 12 high with ellipsis trimming, so a piece
                        // that does not fit ends in an ellipsis instead of running into the price
                        // column at x 88.
                        e.Graphics.DrawString(memberDiscount + list[0], font, myBrush, new RectangleF(20, 16 * i, 70, 12), new StringFormat() { Trimming = StringTrimming.EllipsisCharacter });
                        e.Graphics.DrawString(x.ItemPrice.ToString(), font, myBrush, new RectangleF(88, 16 * i, 300, 32));
                        e.Graphics.DrawString(x.ItemCount.ToString(), font, myBrush, new RectangleF(117, 16 * i, 300, 32));
                        e.Graphics.DrawString(x.PayAmount.ToString(), font, myBrush, new RectangleF(150, 16 * i, 300, 32));
                        // Each further name piece gets its own row in the name column, pushing the
                        // next item and all later sections down.
                        for (int j = 1; j < list.Count; j++)
                        {
                            i += 1;
                            e.Graphics.DrawString(list[j], font, myBrush, new RectangleF(20, 16 * i, 70, 12), new StringFormat() { Trimming = StringTrimming.EllipsisCharacter });
                        }
                        // Package contents follow as indented rows at x 27, each as name and
                        // count. A null or empty Packages list adds no rows.
                        if (x.Packages != null && x.Packages.Count > 0)
                        {
                            x.Packages.ForEach(y =>
                            {
                                i += 1;
                                e.Graphics.DrawString(y.ItemName + "   x" + y.Count, font, myBrush, new RectangleF(27, 16 * i, 120, 12), new StringFormat() { Trimming = StringTrimming.EllipsisCharacter });
                            });
                        }
                    });
                    // The footnote explains the star and appears only if at least one item was
                    // starred above.
                    if (isMemberDiscount)
                    {
                        i += 1;
                        e.Graphics.DrawString("注:\"*\"标记为会员卡打折商品", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    }
                    var title = "付款明细";
                    if (isRefund)
                    {
                        title = "退款明细";
                    }
                    i += 1;
                    e.Graphics.DrawString("---------" + title + "--------", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    // Payment rows are drawn only when PaymentList is not null. A null list still
                    // prints the heading and the separator below it.
                    if (goodOrderInfoModel.PaymentList != null)
                    {
                        goodOrderInfoModel.PaymentList.ForEach(x =>
                        {
                            i += 1;
                            e.Graphics.DrawString(x.PaymentMethodName + ":" + x.PayAmount.ToString() + "元", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        });
                    }
                    i += 1;
                    e.Graphics.DrawString("--------------------------", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    // 合计 is the sum of payment amounts, not of item subtotals, while 总数 sums
                    // ItemCount over every item. Payments of 30 and 20 with item counts 2 and 3
                    // print 合计:50元 and 总数:5件 on one row, at x 0 and x 100. Both total rows are
                    // skipped when PaymentList is null.
                    if (goodOrderInfoModel.PaymentList != null)
                    {
                        i += 1;
                        var payAmount = goodOrderInfoModel.PaymentList.Sum(x => x.PayAmount);
                        e.Graphics.DrawString("合计:" + payAmount + "元", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        e.Graphics.DrawString("总数:" + goodOrderInfoModel.GoodsList.Sum(x => x.ItemCount) + "件", font, myBrush, new RectangleF(100, 16 * i, 300, 32));
                        i += 1;
                        // Cash received and change are taken from the model as they are; no figure
                        // here is computed from the payment rows.
                        e.Graphics.DrawString("实收:" + goodOrderInfoModel.CashReality + "元", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        e.Graphics.DrawString("找零:" + goodOrderInfoModel.CashOddChange + "元", font, myBrush, new RectangleF(100, 16 * i, 300, 32));

                    }
                    // The closing tip appears on every non-refund receipt, including pick-up
                    // receipts and reprints.
                    if (!isRefund)
                    {
                        i += 1;
                        e.Graphics.DrawString("温馨提示:取货后不支持退货", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    }

                });
            pd.Print();


            return true;
        }


        /// <summary>
        /// Returns true without building or sending any document.
        /// </summary>
        public bool PrintSaleInfo(GoodsReportModel goodsReportModel)
        {
            return true;
        }

        /// <summary>
        /// Prints a summary for the logged-in user: ticket and goods amounts and counts from the
        /// model, then one row per payment item with its amount.
        /// </summary>
        public bool PrintSaleStatus(SalesStatusModel model)
        {
            PrintDocument pd = new PrintDocument();
            pd.PrintController = new StandardPrintController();
            pd.PrinterSettings.PrinterName = _printerName;
            pd.DocumentName = "影票销售情况";
            pd.PrintPage += new PrintPageEventHandler(
                (sender, e) =>
                {
                    var font = new Font("黑体", 8, FontStyle.Regular);
                    var myBrush = new SolidBrush(System.Drawing.Color.Black);
                    int i = 1;
                    var user = Container.GetExportedValue<IDataService>().GetUserModel();
                    //横坐标x，纵坐标  y，width(宽度)
                    var title = "【销售情况】";
                    e.Graphics.DrawString(title, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i += 1;
                    e.Graphics.DrawString("销售员：" + user.Account, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i += 1;
                    // The start time is the user's login time, so the summary covers the span
                    // since login as recorded by the data service.
                    e.Graphics.DrawString("开始时间：" + user.LoginDateTime.ToString("yyyy-MM-dd HH:mm:ss"), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i += 1;
                    // The C format takes the current culture's currency symbol and decimal places,
                    // unlike the receipts, which append 元 to the raw number.
                    e.Graphics.DrawString("影票售出：" + model.TicketAmount.ToString("C"), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i += 1;
                    e.Graphics.DrawString("影票售出数量：" + string.Format("{0}张", model.SaleCount), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i += 1;
                    e.Graphics.DrawString("影票退票：" + model.TicketRefundAmount.ToString("C"), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i += 1;
                    e.Graphics.DrawString("影票退票数量：" + string.Format("{0}张", model.RefundCount), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i += 1;
                    e.Graphics.DrawString("卖品售出：" + model.GoodAmount.ToString("C"), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i += 1;
                    e.Graphics.DrawString("卖品退货金额：" + model.GoodRefundAmount.ToString("C"), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i += 1;
                    e.Graphics.DrawString("详细信息            小计", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i += 1;
                    e.Graphics.DrawString("------------------------", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    // Payment rows are skipped when PaymentItems is null or empty, which leaves
                    // the header and separator as the last rows printed.
                    if (model.PaymentItems.IsNotNullOrEmpty())
                    {
                        model.PaymentItems.ForEach(x =>
                        {
                            i += 1;
                            e.Graphics.DrawString(x.PaymentName, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                            e.Graphics.DrawString(x.Amount.ToString("C"), font, myBrush, new RectangleF(100, 16 * i, 300, 32));
                        });
                    }
                });
            pd.Print();


            return true;
        }

        /// <summary>
        /// Prints a per-item goods summary: the operator, login time, overall sale and refund
        /// counts and total amount, then one block per entry in goods.
        /// </summary>
        public bool PrintGoodSalesStatus(int saleCount, int refundCount, decimal totalAmount, List<GoodSalesDetailModel> goods)
        {
            PrintDocument pd = new PrintDocument();
            pd.PrintController = new StandardPrintController();
            pd.PrinterSettings.PrinterName = _printerName;
            pd.DocumentName = "销售明细";
            pd.PrintPage += new PrintPageEventHandler(
            (sender, e) =>
            {
                var font = new Font("黑体", 8, FontStyle.Regular);
                var myBrush = new SolidBrush(System.Drawing.Color.Black);
                int i = 1;
                var user = Container.GetExportedValue<IDataService>().GetUserModel();
                //横坐标x，纵坐标  y，width(宽度)
                var title = "【卖品销售明细】";                
                e.Graphics.DrawString(title, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                i += 1;
                e.Graphics.DrawString("销售员：" + user.Account, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                i += 1;
                e.Graphics.DrawString("开始时间：" + user.LoginDateTime.ToString("yyyy-MM-dd HH:mm:ss"), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                i += 1;
                e.Graphics.DrawString("销售和取货数量：" + saleCount.ToString(), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                i += 1;
                e.Graphics.DrawString("退货数量：" + refundCount, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                i += 1;
                e.Graphics.DrawString("总金额：" + totalAmount.ToString("C"), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                i += 1;
                // The column labels are wrapped by hand over three rows, so the header takes three
                // rows before the separator.
                e.Graphics.DrawString("卖品名称  销售和 退货  小计", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                i += 1;
                e.Graphics.DrawString("          取货数 数量      ", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                i += 1;
                e.Graphics.DrawString("          量               ", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                i += 1;
                e.Graphics.DrawString("===========================", font, myBrush, new RectangleF(0, 16 * i, 300, 32));               

                // goods is read without a null check. Each entry prints a name row with sale count
                // at x 70, refund count at x 105 and amount at x 130, then any extra name pieces
                // and a dashed separator, so a two-piece name uses three rows.
                goods.ForEach(x => 
                {
                    i += 1;
                    // Only the first piece shares a row with the numbers; the rest are drawn below
                    // it at x 0.
                    var list = StringHelper.SplitString(x.GoodName, 5);
                    e.Graphics.DrawString(list[0] , font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    e.Graphics.DrawString(x.SaleCount.ToString(), font, myBrush, new RectangleF(70, 16 * i, 300, 32));
                    e.Graphics.DrawString(x.RefundCount.ToString(), font, myBrush, new RectangleF(105, 16 * i, 300, 32));
                    e.Graphics.DrawString(x.SaleAmount.ToString("C"), font, myBrush, new RectangleF(130, 16 * i, 300, 32));
                    if (list.Count > 1)
                    {
                        for (int j = 1; j < list.Count; j++)
                        {
                            i += 1;
                            e.Graphics.DrawString(list[j], font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        }
                    }
                    i += 1;
                    e.Graphics.DrawString("----------------------------", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                });
            });
            pd.Print();


            return true;
        }


        #endregion

        /// <summary>
        /// Prints a short slip with the model's title, order id and amount, followed by the current
        /// operator and the current time.
        /// </summary>
        public bool PrintThirdPayment(ThirdPaymentPrintModel thirdPaymentPrintModel)
        {
            PrintDocument pd = new PrintDocument();
            pd.PrintController = new StandardPrintController();
            pd.PrinterSettings.PrinterName = _printerName;
            pd.DocumentName = "影票销售情况";
            pd.PrintPage += new PrintPageEventHandler(
                (sender, e) =>
                {
                    var font = new Font("黑体", 8, FontStyle.Regular);
                    var myBrush = new SolidBrush(System.Drawing.Color.Black);
                    int i = 1;
                    var user = Container.GetExportedValue<IDataService>().GetUserModel();
                    //横坐标x，纵坐标  y，width(宽度)
                    e.Graphics.DrawString(thirdPaymentPrintModel.Title, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i += 1;
                    e.Graphics.DrawString("订单号:" + thirdPaymentPrintModel.OrdId, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i += 1;
                    // Money is appended as is, with no unit or currency format.
                    e.Graphics.DrawString("金额:" + thirdPaymentPrintModel.Money, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i += 1;
                    e.Graphics.DrawString("操作员:" + user.Account, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    i += 1;
                    e.Graphics.DrawString("时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm"), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                });
            pd.Print();


            return true;
        }

        #region ITicketPrinter

        /// <summary>
        /// Independent of _printerName; ticket jobs are sent to the printer named in the
        /// constructor, not to this value.
        /// </summary>
        string ITicketPrinter.PrinterName
        {
            get;
            set;
        }

        public bool IsTicketLandscape
        {
            get;
            set;
        }

        public bool IsRolate180
        {
            get;
            set;
        }

        /// <summary>
        /// Prints each ticket of the order as a separate job by calling PrintTicket in list order,
        /// then returns the same list object through ticketInfos. An exception from any job stops
        /// the loop, so later tickets are not printed.
        /// </summary>
        public bool PrintTickets(TicketOrderInfo ticketOrderInfo,out List<TicketInfo> ticketInfos)
        {
            ticketOrderInfo.TicketBaseInfoList.ForEach(ticketInfo =>
            {
                PrintTicket(ticketOrderInfo, ticketInfo);
            });
            ticketInfos = ticketOrderInfo.TicketBaseInfoList;
            return true;

        }

        /// <summary>
        /// Draws one ticket per PrintPage event from instance state. It takes the first entry of
        /// _ticketInfos, lays it out against _ticketOrderInfo, draws it and removes it, so
        /// successive events consume the list from front to back. Both fields must be set before
        /// printing, and an empty list draws a blank page.
        /// </summary>
        private void DriverDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            var ticketInfo = _ticketInfos.FirstOrDefault();
            if (ticketInfo != null)
            {
                // "N" and IsPrintTestMode are passed through to TicketLayoutHelper. It returns
                // positioned elements, each carrying its text, position, size and font flags.
                var ticketLayout = TicketLayoutHelper.GetTicketLayout("N",
                    IsPrintTestMode, _ticketOrderInfo, ticketInfo);


                ticketLayout.ForEach(x =>
                {
                    if (x.Element != TicketLayoutElement.QRCode)
                    {
                        FontStyle fontStyle = FontStyle.Regular;
                        if (x.FontBold)
                        {
                            fontStyle = FontStyle.Bold;
                        }
                        // Italic is assigned rather than combined with bold, so an element flagged
                        // both bold and italic is drawn italic only.
                        if (x.Italic)
                        {
                            fontStyle = FontStyle.Italic;
                        }
                        var myBrush = new SolidBrush(System.Drawing.Color.Black);

                        // Text is drawn at the layout size minus 2, so a FontSize of 12 becomes 10
                        // points. Layout sizes must therefore be above 2, because Font rejects a
                        // size of zero or less.
                        e.Graphics.DrawString(x.ElementValue, new Font("黑体", x.FontSize-2, fontStyle), myBrush, new RectangleF(x.X, x.Y, x.Width, x.Height));
                    }
                    else
                    {
                        // QR elements with a blank value are skipped. Others are drawn at a fixed
                        // 108 by 108, whatever Width and Height the element carries.
                        if (!string.IsNullOrWhiteSpace(x.ElementValue))
                        {
                            Image QRCodeImg;
                            QRCodeImg = QRCodeHandler.CreateQRCode(x.ElementValue, "Byte", 4, 0, "L");
                            e.Graphics.DrawImage(QRCodeImg, x.X, x.Y, 108, 108);
                        }
                    }
                });
                // Removing the drawn ticket is what lets the next PrintPage event reach the next
                // ticket.
                _ticketInfos.Remove(ticketInfo);
            }

        }


        /// <summary>
        /// Prints one ticket as its own job named after the order id. It uses the same element
        /// drawing as DriverDocument_PrintPage, but takes its data from the arguments instead of
        /// instance state and removes nothing.
        /// </summary>
        public bool PrintTicket(TicketOrderInfo ticketOrderInfo, TicketInfo ticketInfo)
        {
            PrintDocument pd = new PrintDocument();
            pd.PrintController = new StandardPrintController();
            pd.PrinterSettings.PrinterName = _printerName;
            pd.DocumentName = ticketOrderInfo.OrderId;
            pd.PrintPage += new PrintPageEventHandler(
            (sender, e) =>
            {

                // A null ticketInfo sends a job with nothing drawn on the page.
                if (ticketInfo != null)
                {
                    var ticketLayout = TicketLayoutHelper.GetTicketLayout("N",
                        IsPrintTestMode, ticketOrderInfo, ticketInfo);

                    ticketLayout.ForEach(x =>
                    {
                        if (x.Element != TicketLayoutElement.QRCode)
                        {
                            FontStyle fontStyle = FontStyle.Regular;
                            if (x.FontBold)
                            {
                                fontStyle = FontStyle.Bold;
                            }
                            if (x.Italic)
                            {
                                fontStyle = FontStyle.Italic;
                            }
                            var myBrush = new SolidBrush(System.Drawing.Color.Black);
                            // The element's rectangle bounds the text, so long values wrap or clip
                            // inside X, Y, Width and Height as set by the layout.
                            e.Graphics.DrawString(x.ElementValue, new Font("黑体", x.FontSize - 2, fontStyle), myBrush, new RectangleF(x.X, x.Y, x.Width, x.Height));
                        }
                        else
                        {
                            if (!string.IsNullOrWhiteSpace(x.ElementValue))
                            {
                                Image QRCodeImg;
                                QRCodeImg = QRCodeHandler.CreateQRCode(x.ElementValue, "Byte", 4, 0, "L");
                                e.Graphics.DrawImage(QRCodeImg, x.X, x.Y, 108, 108);
                            }
                        }
                    });

                }

            });
            pd.Print();

            return true;
        }
        #endregion


        /// <summary>
        /// Prints one refund voucher per ticket in items, each as a separate job. An empty list
        /// prints nothing and still returns true.
        /// </summary>
        public bool PrintRefundVoucher(TicketOrderInfo ticketOrderInfo, List<TicketInfo> items)
        {
            // The operator name is read once before the loop, so every voucher in the batch
            // carries the same name.
            var userName = Container.GetExportedValue<IDataService>().GetUserModel().Account;
            items.ForEach(ticketInfo =>
            {
                PrintDocument pd = new PrintDocument();
                pd.PrintController = new StandardPrintController();
                pd.PrinterSettings.PrinterName = _printerName;
                pd.DocumentName = "退票凭证";
                pd.PrintPage +=
                    (sender, e) =>
                    {
                        var font = new Font("黑体", 8, FontStyle.Regular);
                        var myBrush = new SolidBrush(System.Drawing.Color.Black);
                        int i = 1;
                        //横坐标x，纵坐标  y，width(宽度)
                        e.Graphics.DrawString("退票凭证", font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        i += 1;
                        e.Graphics.DrawString("影片名称:" + ticketOrderInfo.FilmName, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        i += 1;
                        e.Graphics.DrawString("影厅:" + ticketOrderInfo.HallName, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        i += 1;
                        e.Graphics.DrawString("票号:" + ticketInfo.TicketNo, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        i += 1;
                        // The seat is built as row name, localized 排, column name and localized 座.
                        e.Graphics.DrawString("座位号:" + ticketInfo.RowName + ResourceHelper.ToResourceString("排") + ticketInfo.ColName + ResourceHelper.ToResourceString("座"), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        i += 1;
                        e.Graphics.DrawString("票类:" + ticketInfo.TicketTypeName, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        i += 1;
                        e.Graphics.DrawString("票价:" + ticketInfo.Price + ResourceHelper.ToResourceString("元"), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        i += 1;
                        // The value-added fee row adds ServiceFee and ChannelFee before appending
                        // the unit, so 3 and 1.5 print as 4.5 followed by the localized 元.
                        e.Graphics.DrawString("增值服务费:" + (ticketInfo.ServiceFee + ticketInfo.ChannelFee) + ResourceHelper.ToResourceString("元"), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        i += 1;
                        e.Graphics.DrawString("网络代售费:" + ticketInfo.AgentFee + ResourceHelper.ToResourceString("元"), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        i += 1;
                        e.Graphics.DrawString("操作人:" + userName, font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                        i += 1;
                        e.Graphics.DrawString("退票日期:" + (DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), font, myBrush, new RectangleF(0, 16 * i, 300, 32));
                    };
                pd.Print();
            });
            return true;

        }


        /// <summary>
        /// Accepts an order, a ticket and layout models, and returns true without printing.
        /// </summary>
        public bool PrintTickets(TicketOrderInfo ticketOrderInfo, TicketInfo ticketInfo, List<TicketLayoutModel> ticketLayoutModels)
        {
            return true;

        }
    }
}
