/*
 * Sends receipts, tickets, cash-drawer pulses and shift reports to a receipt printer reached by
 * port type, port and baud rate. Most public methods first check PrinterName: for two named models
 * they build an LptPrinter from the same port settings and return its result. Otherwise they
 * create a fresh OrderPrinterHelper, open the port, call Initialize and BeforePrint, draw text
 * rows at pixel rectangles, call Print(false), and close the port in a finally block. Rows are
 * usually spaced 15 pixels apart by a counter. A false result from any gate step ends the method
 * with false.
 */
using System;
using System.Text;
using System.Linq;
using System.Drawing;
using System.Windows;
using System.IO.Ports;
using System.Collections.Generic;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Contract.Models.Priter;
using SolnoVo.Contract.Models.More;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.PrinterService;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Modules.PrinterService.Helper;
using System.Threading;

namespace SolnoVo.Modules.PrinterService.Printer.Order
{
    /// <summary>
    /// 小票打印机
    /// </summary>
    public class OrderPrinter : ITicketPrinter, IGoodPrinter, ICashBox, IMemberPrinter
    {
        /// <summary>
        /// 端口号
        /// </summary>
        private string _portName;

        /// <summary>
        /// 端口类型
        /// </summary>
        private string _portType;

        /// <summary>
        /// 端口
        /// </summary>
        private string _port;

        /// <summary>
        /// 波特率
        /// </summary>
        private int _baudRate;

        #region 属性

        /// <summary>
        /// 是否打印测试模式
        /// </summary>
        public bool IsPrintTestMode { get; set; }

        /// <summary>
        /// 横票
        /// </summary>
        public bool IsTicketLandscape { get; set; }

        /// <summary>
        /// 旋转180度
        /// </summary>
        public bool IsRolate180 { get; set; }

        /// <summary>
        /// 票布局名字
        /// </summary>
        public string LayoutName { get; set; }

        /// <summary>
        /// 打印机的名字
        /// </summary>
        public string PrinterName { get; set; }
        #endregion

        /// <summary>
        /// 初始化打印机类
        /// </summary>
        public OrderPrinter(string portType, string port, int baudRate)
        {
            // The raw port type, port and baud rate are kept so each LptPrinter delegation can be
            // rebuilt from them. _portName is the combined string handed to
            // OrderPrinterHelper.Open.
            _portType = portType;
            _port = port;
            // Type and port are joined with no separator, so type "COM" and port "3" give "COM3".
            _portName = portType + port;

            // Only the exact, case-sensitive type "COM" gets a baud-rate suffix. With baud rate
            // 9600, "COM3" becomes "COM3:9600". Any other type keeps the plain concatenation.
            if (portType == "COM")
            {
                _portName += ":" + baudRate;
            }
            // The baud rate is stored for every port type, even when it is not part of _portName,
            // because every LptPrinter built below takes it as a constructor argument.
            _baudRate = baudRate;
        }

        /// <summary>
        /// 开钱箱
        /// </summary>
        public bool OpenCashBox()
        {
            // PrinterName is matched by exact string equality against two names. A null name or
            // any other name falls through to the helper path. The same check opens most of the
            // print methods below.
            if (PrinterName == "其他并口打印机" || PrinterName == "STAR-786")
            {
                var lptPrinter = new LptPrinter(_portType, _port, _baudRate);
                // The delegate is new on each call, so the name is set on it here. The constructor
                // arguments carry only the port settings.
                lptPrinter.PrinterName = PrinterName;
                return lptPrinter.OpenCashBox();
            }

            // A new helper is created per call and dropped afterwards, so each operation opens and
            // closes the port itself. Apart from the fields, nothing carries over between calls.
            var orderPrinterHelper = new OrderPrinterHelper();
            // CutType, PortName and Density get the same three values in every helper path of this
            // class. Keep them in step if one of them changes.
            orderPrinterHelper.CutType = "走切";
            orderPrinterHelper.PortName = _portName;
            orderPrinterHelper.Density = "TM-T88II/T86";

            try
            {
                // Open is the first step inside try, so the Close in finally runs even when
                // opening fails.
                var portOpenResult = orderPrinterHelper.Open(orderPrinterHelper.PortName);
                if (!portOpenResult)
                {
                    return false;
                }
                // No Initialize, BeforePrint or Print happens here. The command bytes are written
                // straight after Open, and Write's result becomes the return value.
                return orderPrinterHelper.Write(CashBoxCommand);
            }
            finally
            {
                // Runs on every exit, including the early false return and any exception thrown by
                // Write.
                orderPrinterHelper.Close();
            }
        }

        /// <summary>
        /// 开钱箱指令 ESC p m t1 t2
        /// </summary>
        private byte[] CashBoxCommand
        {
            // A new five-byte array is built on each read. OpenCashBox is the only reader in this
            // class.
            get
            {
                // 27 is the ASCII ESC lead byte of the command named in the summary. The next
                // three values fill m, t1 and t2 in that order.
                var bit1 = 27;
                var bit3 = 0;
                var bit4 = 60;
                var bit5 = 255;
                // Five bytes: 27, 'p', 0, 60 and 255, built directly because GB2312 has no
                // character for 255.
                return new byte[] { (byte)bit1, (byte)'p', (byte)bit3, (byte)bit4, (byte)bit5 };
            }
        }

        /// <summary>
        /// Prints a member consumption slip. Open, Initialize and BeforePrint must each succeed, in
        /// that order, before anything is drawn. DrawString results are not checked, so after the
        /// gates only Print's result decides the return value.
        /// </summary>
        public bool PrintMemberConsume(MemberPrintModel memberPrintModel)
        {
            if (PrinterName == "其他并口打印机" || PrinterName == "STAR-786")
            {
                var lptPrinter = new LptPrinter(_portType, _port, _baudRate);
                lptPrinter.PrinterName = PrinterName;
                return lptPrinter.PrintMemberConsume(memberPrintModel);
            }

            var orderPrinterHelper = new OrderPrinterHelper();
            try
            {
                orderPrinterHelper.CutType = "走切";
                orderPrinterHelper.PortName = _portName;
                orderPrinterHelper.Density = "TM-T88II/T86";

                var portOpenResult = orderPrinterHelper.Open(orderPrinterHelper.PortName);
                if (!portOpenResult)
                {
                    return false;
                }

                var initializeResult = orderPrinterHelper.Initialize();
                if (!initializeResult)
                {
                    return false;
                }

                var beforePrintResult = orderPrinterHelper.BeforePrint();
                if (!beforePrintResult)
                {
                    return false;
                }
                // The title text is fixed here, unlike the open-card slip, which picks its title
                // from IsRefund.
                var titleName = "会员消费凭证";


                // Row counter: each row is drawn at x 8 and y = 15 * i. The title sits at y 15,
                // the card number at 30, and each later row is 15 lower. Rectangles are 50 high,
                // so they overlap the rows below them.
                var i = 1;
                orderPrinterHelper.DrawString(null, titleName, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));

                i++;
                orderPrinterHelper.DrawString(null, "卡号:" + memberPrintModel.CardNo, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                // A positive ConsumeTimes selects the count lines, showing times used and the
                // remaining UsefulBenTickets. Zero or a negative value selects money lines with
                // ConsumeMoney and Balance. Both branches add exactly two rows, so points always
                // lands at y 75 and the order id at y 90.
                if (memberPrintModel.ConsumeTimes > 0)
                {
                    i++;
                    orderPrinterHelper.DrawString(null, "消费:" + memberPrintModel.ConsumeTimes + "次", new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                    i++;
                    orderPrinterHelper.DrawString(null, "余额:" + memberPrintModel.UsefulBenTickets + "次", new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                }
                else
                {
                    i++;
                    orderPrinterHelper.DrawString(null, "消费:" + memberPrintModel.ConsumeMoney + "元", new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));

                    i++;
                    orderPrinterHelper.DrawString(null, "余额:" + memberPrintModel.Balance + "元", new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                }
                i++;
                orderPrinterHelper.DrawString(null, "总积分:" + memberPrintModel.MemberPoints, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));

                i++;
                orderPrinterHelper.DrawString(null, "单号:" + memberPrintModel.OrderId, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                i++;
                // The timestamp is taken at print time, not from the model. The yyyy-M-d pattern
                // leaves month and day unpadded, unlike the yyyy-MM-dd used elsewhere in this
                // class.
                orderPrinterHelper.DrawString(null, "时间:" + DateTime.Now.ToString("yyyy-M-d HH:mm"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                i++;
                orderPrinterHelper.DrawString(null, "操作员:" + memberPrintModel.Account, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                i++;
                orderPrinterHelper.DrawString(null, "操作柜台:" + memberPrintModel.WorkstationName, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                // Print(false) is the last step, and its result is the method's result. Close runs
                // afterwards from finally.
                return orderPrinterHelper.Print(false);
            }
            finally
            {
                orderPrinterHelper.Close();
            }
        }

        /// <summary>
        /// 打印会员开卡/退卡信息
        /// </summary>
        public bool PrintOpenCardInfo(MemberPrintModel memberPrintModel)
        {



            // Same two-name delegation as the other methods. The LptPrinter result is returned
            // unchanged and no helper is created.
            if (PrinterName == "其他并口打印机" || PrinterName == "STAR-786")
            {
                var lptPrinter = new LptPrinter(_portType, _port, _baudRate);
                lptPrinter.PrinterName = PrinterName;
                return lptPrinter.PrintOpenCardInfo(memberPrintModel);
            }



            var orderPrinterHelper = new OrderPrinterHelper();
            try
            {
                orderPrinterHelper.CutType = "走切";
                orderPrinterHelper.PortName = _portName;
                orderPrinterHelper.Density = "TM-T88II/T86";

                var portOpenResult = orderPrinterHelper.Open(orderPrinterHelper.PortName);
                if (!portOpenResult)
                {
                    return false;
                }

                var initializeResult = orderPrinterHelper.Initialize();
                if (!initializeResult)
                {
                    return false;
                }

                var beforePrintResult = orderPrinterHelper.BeforePrint();
                if (!beforePrintResult)
                {
                    return false;
                }
                // IsRefund decides both the title and which block of rows follows. The header
                // (card number, type, policy) and the footer (operator, counter) are printed in
                // both cases.
                var titleName = "发卡凭证";
                if (memberPrintModel.IsRefund)
                {
                    titleName = "退卡凭证";
                }

                var i = 1;
                orderPrinterHelper.DrawString(null, titleName, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                i++;
                orderPrinterHelper.DrawString(null, "卡号:" + memberPrintModel.CardNo, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                i++;
                orderPrinterHelper.DrawString(null, "卡类型:" + memberPrintModel.CardTypeName, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                i++;
                orderPrinterHelper.DrawString(null, "卡政策:" + memberPrintModel.CardPolicy, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));

                // Open-card branch: card cost and membership fee always print, then at most one
                // value row chosen by card type, then the open and expiry dates.
                if (!memberPrintModel.IsRefund)
                {
                    i++;
                    orderPrinterHelper.DrawString(null, "工本费:" + memberPrintModel.CardCost + "元", new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i,300, 50));
                    i++;
                    orderPrinterHelper.DrawString(null, "会费:" + memberPrintModel.MembershipFee + "元", new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i,300, 50));
                    // Card type is compared here with localized text from ResourceHelper, not with
                    // CardTypeEnum as in the recharge and change-card slips, so CardType must hold
                    // that resource string to match. A count card shows the remaining
                    // UsefulBenTickets. A type matching the 权益卡 resource shows neither count nor
                    // balance. Every other type shows Balance.
                    if (memberPrintModel.CardType == ResourceHelper.ToResourceString("计次卡"))
                    {
                        i++; 
                        orderPrinterHelper.DrawString(null, "剩余次数:" + memberPrintModel.UsefulBenTickets + "次", new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                    }
                    else if (memberPrintModel.CardType != ResourceHelper.ToResourceString("权益卡"))
                    {
                        i++;
                        orderPrinterHelper.DrawString(null, "卡内余额:" + memberPrintModel.Balance + "元", new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                    }
                    // Open and expiry dates are concatenated as they are, so their text is
                    // whatever the model's values give when turned into strings.
                    i++;
                    orderPrinterHelper.DrawString(null, "开卡时间:" + memberPrintModel.OpenCardDate, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                    i++;
                    orderPrinterHelper.DrawString(null, "有效期至:" + memberPrintModel.ExpireDate, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));

                }
                else
                {
                    // Refund branch: three rows for refund amount, refund way, and the current
                    // clock time in zero-padded yyyy-MM-dd HH:mm.
                    i++;
                    orderPrinterHelper.DrawString(null, "退卡费用:" + memberPrintModel.RefundMoney + "元", new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                    i++;
                    orderPrinterHelper.DrawString(null, "退卡方式:" + memberPrintModel.RefundWay, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                    i++;
                    orderPrinterHelper.DrawString(null, "退卡时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                }
                // The footer starts wherever i stopped. After the refund block the operator row is
                // at y 120. After an open-card slip with a count or balance row it is at y 150, or
                // at 135 for the 权益卡 case that skips that row.
                i++;
                orderPrinterHelper.DrawString(null, "操作员:" + memberPrintModel.Account, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                i++;
                orderPrinterHelper.DrawString(null, "操作柜台:" + memberPrintModel.WorkstationName, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15 * i, 300, 50));
                return orderPrinterHelper.Print(false);
            }
            finally
            {
                orderPrinterHelper.Close();
            }
        }

        /// <summary>
        /// 打印会员充值信息
        /// </summary>
        public bool PrintRechargeInfo(MemberPrintModel memberPrintModel)
        {
            // Same two-name delegation. The recharge data is passed through to LptPrinter
            // unchanged.
            if (PrinterName == "其他并口打印机" || PrinterName == "STAR-786")
            {
                var lptPrinter = new LptPrinter(_portType, _port, _baudRate);
                lptPrinter.PrinterName = PrinterName;
                return lptPrinter.PrintRechargeInfo(memberPrintModel);
            }

            var orderPrinterHelper = new OrderPrinterHelper();
            try
            {
                orderPrinterHelper.CutType = "走切";
                orderPrinterHelper.PortName = _portName;
                orderPrinterHelper.Density = "TM-T88II/T86";

                var portOpenResult = orderPrinterHelper.Open(orderPrinterHelper.PortName);
                if (!portOpenResult)
                {
                    return false;
                }

                var initializeResult = orderPrinterHelper.Initialize();
                if (!initializeResult)
                {
                    return false;
                }

                var beforePrintResult = orderPrinterHelper.BeforePrint();
                if (!beforePrintResult)
                {
                    return false;
                }

                // This slip uses fixed y values from 15 to 135 in steps of 15 instead of a
                // counter, so inserting a row means shifting every y below it by hand.
                orderPrinterHelper.DrawString(null, "充值凭证", new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15, 300, 50));

                orderPrinterHelper.DrawString(null, "卡号:" + memberPrintModel.CardNo, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 30, 300, 50));
                orderPrinterHelper.DrawString(null, "充值:" + memberPrintModel.RechargeMoney + "元", new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 45, 300, 50));
                // CardType is compared with the enum name CardTypeEnum.METER.ToString(). A match
                // shows remaining UsefulBenTickets; anything else shows Balance. Both print at y
                // 60, so the rows below never move.
                if (memberPrintModel.CardType == CardTypeEnum.METER.ToString())
                {
                    orderPrinterHelper.DrawString(null, "剩余次数:" + memberPrintModel.UsefulBenTickets+"次", new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 60, 300, 50));
                }
                else
                {
                    orderPrinterHelper.DrawString(null, "余额:" + memberPrintModel.Balance + "元", new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 60, 300, 50));
                }
                orderPrinterHelper.DrawString(null, "总积分:" + memberPrintModel.MemberPoints, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 75, 300, 50));
                // Recharge date and expiry come from the model, not from the clock.
                orderPrinterHelper.DrawString(null, "充值时间:" + memberPrintModel.RechargeDate, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 90, 300, 50));
                orderPrinterHelper.DrawString(null, "有效期至:" + memberPrintModel.ExpireDate, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 105, 300, 50));
                
                orderPrinterHelper.DrawString(null, "操作员:" + memberPrintModel.Account, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 120, 300, 50));
                orderPrinterHelper.DrawString(null, "操作柜台:" + memberPrintModel.WorkstationName, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 135, 300, 50));
                
                return orderPrinterHelper.Print(false);
            }
            finally
            {
                orderPrinterHelper.Close();
            }
        }

        /// <summary>
        /// 打印会员更改卡信息
        /// </summary>
        public bool PrintChangeCard(CardInfoModel oldCardInfoModel, OpenCardInfoModel newCardInfoModel, string orderId, decimal changeFee)
        {
            if (PrinterName == "其他并口打印机" || PrinterName == "STAR-786")
            {
                var lptPrinter = new LptPrinter(_portType, _port, _baudRate);
                lptPrinter.PrinterName = PrinterName;
                return lptPrinter.PrintChangeCard(oldCardInfoModel, newCardInfoModel, orderId, changeFee);
            }

            var orderPrinterHelper = new OrderPrinterHelper();
            // The operator and workstation come from the IDataService exported by Container, not
            // from the arguments. These lookups run before try, so an exception there happens
            // before Open and leaves no port to close.
            var userModel = Container.GetExportedValue<IDataService>().GetUserModel();
            var workstationModel = Container.GetExportedValue<IDataService>().GetCurrentWorkstationModel();
            try
            {
                orderPrinterHelper.CutType = "走切";
                orderPrinterHelper.PortName = _portName;
                orderPrinterHelper.Density = "TM-T88II/T86";

                var portOpenResult = orderPrinterHelper.Open(orderPrinterHelper.PortName);
                if (!portOpenResult)
                {
                    return false;
                }

                var initializeResult = orderPrinterHelper.Initialize();
                if (!initializeResult)
                {
                    return false;
                }

                var beforePrintResult = orderPrinterHelper.BeforePrint();
                if (!beforePrintResult)
                {
                    return false;
                }

                // Fixed rows again, from y 15 to 165 in steps of 15, each 50 high at x 8.
                orderPrinterHelper.DrawString(null, "会员卡换卡/补卡凭证", new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15, 300, 50));
                orderPrinterHelper.DrawString(null, "旧卡号:" + oldCardInfoModel.CardNo, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 30, 300, 50));
                orderPrinterHelper.DrawString(null, "旧政策:" + oldCardInfoModel.CardPolicy, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 45, 300, 50));
                orderPrinterHelper.DrawString(null, "新卡号:" + newCardInfoModel.CardNo, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 60, 300, 50));
                orderPrinterHelper.DrawString(null, "新政策:" + newCardInfoModel.CardPolicy, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 75, 300, 50));
                orderPrinterHelper.DrawString(null, "换补卡工本费:" + changeFee + "元", new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 90, 300, 50));
                // Here CardType is compared as an enum value. The balance row is skipped when the
                // new card is METER or BENEFIT, which leaves y 105 empty because the rows below
                // keep fixed positions. The balance printed is the old card's Balance, while the
                // test uses the new card's type.
                if (newCardInfoModel.CardType != CardTypeEnum.METER && newCardInfoModel.CardType != CardTypeEnum.BENEFIT)
                {
                    orderPrinterHelper.DrawString(null, "卡余额:" + oldCardInfoModel.Balance + "元", new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 105, 300, 50));
                }
                orderPrinterHelper.DrawString(null, "操作员:" + userModel.Account, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 120, 300, 50));
                // The operation time comes from the current clock, zero-padded with minutes.
                orderPrinterHelper.DrawString(null, "操作时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 135, 300, 50));
                orderPrinterHelper.DrawString(null, "工作站:" + workstationModel.WorkstationName, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 150, 300, 50));
                // The orderId argument is printed as given, on the last row at y 165.
                orderPrinterHelper.DrawString(null, "订单号:" + orderId, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 165, 300, 50));
                return orderPrinterHelper.Print(false);
            }
            finally
            {
                orderPrinterHelper.Close();
            }
        }

        /// <summary>
        /// 打印电影票
        /// </summary>
        /// <param name="ticketOrderInfo"></param>
        /// <param name="ticketInfos"></param>
        /// <returns></returns>
        public bool PrintTickets(TicketOrderInfo ticketOrderInfo, out List<TicketInfo> ticketInfos)
        {
            // For the two named printers, LptPrinter.PrintTickets fills the out list, and no
            // helper or retry dialog is used here.
            if (PrinterName == "其他并口打印机" || PrinterName == "STAR-786")
            {
                var lptPrinter = new LptPrinter(_portType, _port, _baudRate);
                lptPrinter.PrinterName = PrinterName;
                return lptPrinter.PrintTickets(ticketOrderInfo, out ticketInfos);
            }

            var orderPrinterHelper = new OrderPrinterHelper();
            // The out list is assigned before try, so it is set on every return from the helper
            // path, including a failed Open, which returns it empty.
            ticketInfos = new List<TicketInfo>();

            try
            {
                orderPrinterHelper.CutType = "走切";
                orderPrinterHelper.PortName = _portName;
                orderPrinterHelper.Density = "TM-T88II/T86";

                // One port session serves all tickets: the port is opened once here and closed
                // once in finally. OrderPrint re-runs Initialize and BeforePrint for each ticket
                // and for each retry.
                var portOpenResult = orderPrinterHelper.Open(orderPrinterHelper.PortName);
                if (!portOpenResult)
                {
                    return false;
                }

                // Tickets print sorted by RowName, then ColName, using the default comparison of
                // those properties' type. ToList snapshots the sorted sequence before the loop. An
                // empty list skips the loop, and the method returns true from the successful Open.
                foreach (var ticketInfo in  ticketOrderInfo.TicketBaseInfoList.OrderBy(o=>o.RowName).ThenBy(o=>o.ColName).ToList())
                {
                    // The layout is built once per ticket, outside the retry loop, so a retry
                    // resends the same element list. "Y" and IsPrintTestMode go to
                    // TicketLayoutHelper as they stand.
                    var items = TicketLayoutHelper.GetTicketLayout("Y", IsPrintTestMode, ticketOrderInfo, ticketInfo);
                    var printResult = true;
                    // Retry loop: printResult means "keep trying". It starts true, turns false
                    // after a successful print, and stays true when the user chooses retry.
                    while (printResult)
                    {
                        // portOpenResult is reused to hold the print result. After the loop it
                        // holds the last ticket's outcome, which is true whenever the loop ends
                        // without a cancel.
                        portOpenResult = OrderPrint(orderPrinterHelper, items);
                        if (portOpenResult)
                        {
                            printResult = false;
                            // A ticket is added only after it printed, so the caller learns
                            // exactly which tickets came out. With three tickets and a cancel on
                            // the second, the list holds just the first.
                            ticketInfos.Add(ticketInfo);
                            // Pauses one second after each successful ticket before the next is
                            // sent on the same open port.
                            Thread.Sleep(1000);
                        }
                        else
                        {
                            // On a failed print the user is asked whether to retry. The retry and
                            // cancel labels map onto Yes and No; only Yes keeps the loop going.
                            var result = LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("打印失败是否重试"), "",
                    MessageBoxButton.YesNo, new[] { ResourceHelper.ToResourceString("重试"), ResourceHelper.ToResourceString("取消") });
                            if (result == MessageBoxResult.Yes)
                            {
                                printResult = true;
                            }
                            else
                            {
                                printResult = false;
                                // Cancel returns false at once. Finally still closes the port, and
                                // tickets printed earlier stay in ticketInfos.
                                return false;
                            }
                        }
                    }
                }
                return portOpenResult;
            }
            finally
            {
                orderPrinterHelper.Close();
            }
        }

        /// <summary>
        /// Prints a single ticket with no retry dialog and no pause, using its own port session. It
        /// returns true only if both Open and OrderPrint succeed.
        /// </summary>
        public bool PrintTicket(TicketOrderInfo ticketOrderInfo, TicketInfo ticketInfo)
        {
            if (PrinterName == "其他并口打印机" || PrinterName == "STAR-786")
            {
                var lptPrinter = new LptPrinter(_portType, _port, _baudRate);
                lptPrinter.PrinterName = PrinterName;
                return lptPrinter.PrintTicket(ticketOrderInfo, ticketInfo);
            }

            var orderPrinterHelper = new OrderPrinterHelper();
            try
            {
                orderPrinterHelper.CutType = "走切";
                orderPrinterHelper.PortName = _portName;
                orderPrinterHelper.Density = "TM-T88II/T86";

                var portOpenResult = orderPrinterHelper.Open(orderPrinterHelper.PortName);
                if (!portOpenResult)
                {
                    return false;
                }
                var items = TicketLayoutHelper.GetTicketLayout("Y", IsPrintTestMode, ticketOrderInfo, ticketInfo);
                var printResult = OrderPrint(orderPrinterHelper, items);
                if (!printResult)
                {
                    portOpenResult = false;
                }
                return portOpenResult;
            }
            finally
            {
                orderPrinterHelper.Close();
            }
        }

        /// <summary>
        /// Takes explicit layout models and passes them to TicketLayoutHelper as a fifth argument.
        /// This method has no PrinterName check, so it always uses OrderPrinterHelper, even for the
        /// two names other methods hand to LptPrinter.
        /// </summary>
        public bool PrintTickets(TicketOrderInfo ticketOrderInfo, TicketInfo ticketInfo, List<TicketLayoutModel> ticketLayoutModels)
        {
            var orderPrinterHelper = new OrderPrinterHelper();
            try
            {
                orderPrinterHelper.CutType = "走切";
                orderPrinterHelper.PortName = _portName;
                orderPrinterHelper.Density = "TM-T88II/T86";

                var portOpenResult = orderPrinterHelper.Open(orderPrinterHelper.PortName);
                if (!portOpenResult)
                {
                    return false;
                }

                var items = TicketLayoutHelper.GetTicketLayout("Y", IsPrintTestMode, ticketOrderInfo, ticketInfo, ticketLayoutModels);
                var printResult = OrderPrint(orderPrinterHelper, items);
                if (!printResult)
                {
                    portOpenResult = false;
                }

                return portOpenResult;
            }
            finally
            {
                orderPrinterHelper.Close();
            }
        }

        /// <summary>
        /// Renders one prepared layout on a port the caller has already opened; it never opens or
        /// closes the port. The steps are Initialize, BeforePrint, all text elements, at most one
        /// QR code, then Print(false). The first false from any step ends the method with false,
        /// and nothing further is sent.
        /// </summary>
        private bool OrderPrint(OrderPrinterHelper orderPrinterHelper, List<TicketLayoutModel> items)
        {
            var initializeResult = orderPrinterHelper.Initialize();
            if (!initializeResult)
            {
                return false;
            }

            var beforePrintResult = orderPrinterHelper.BeforePrint();
            if (!beforePrintResult)
            {
                return false;
            }

            // Elements print in list order. QR code elements, and elements whose ElementValue is
            // null, empty or whitespace, are skipped. Each text element uses 黑体 at its own
            // FontSize, bold when FontBold is set, inside its own X, Y, Width and Height
            // rectangle.
            foreach (var item in items)
            {
                if (item.Element != TicketLayoutElement.QRCode && !string.IsNullOrWhiteSpace(item.ElementValue))
                {
                    var result = orderPrinterHelper.DrawString(null, item.ElementValue, new Font(new FontFamily("黑体"), item.FontSize, item.FontBold ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular), null, new System.Drawing.Rectangle(item.X, item.Y, item.Width, item.Height));
                    if (!result)
                    {
                        return false;
                    }
                }
            }

            // Only the first QR code element is drawn, after all the text; any later QR elements
            // are ignored. Its size is fixed at 192 by 192 regardless of the element's Width and
            // Height. A blank value skips it without failing.
            var itemQRCode = items.FirstOrDefault(x => x.Element == TicketLayoutElement.QRCode);
            if (itemQRCode != null && !string.IsNullOrWhiteSpace(itemQRCode.ElementValue))
            {
                var result = orderPrinterHelper.DrawQRCode(null, itemQRCode.ElementValue, new Rectangle(itemQRCode.X, itemQRCode.Y, 192, 192));
                if (!result)
                {
                    return false;
                }
            }

            // Print's result becomes OrderPrint's result, and callers treat false as a failed
            // ticket.
            return orderPrinterHelper.Print(false);
        }

        /// <summary>
        /// 打印退票凭证
        /// </summary>
        /// <param name="ticketOrderInfo"></param>
        /// <param name="items"></param>
        public bool PrintRefundVoucher(TicketOrderInfo ticketOrderInfo, List<TicketInfo> items)
        {
            // Same two-name delegation. The ticket list is handed to LptPrinter as it is.
            if (PrinterName == "其他并口打印机" || PrinterName == "STAR-786")
            {
                var lptPrinter = new LptPrinter(_portType, _port, _baudRate);
                lptPrinter.PrinterName = PrinterName;
                return lptPrinter.PrintRefundVoucher(ticketOrderInfo,items);
            }

            var orderPrinterHelper = new OrderPrinterHelper();
            try
            {
                // The operator account is read once, before the loop, and shared by all vouchers.
                // The lookup sits inside try, so Close still runs if it throws.
                var account = Container.GetExportedValue<IDataService>().GetUserModel().Account;
                orderPrinterHelper.CutType = "走切";
                orderPrinterHelper.PortName = _portName;
                orderPrinterHelper.Density = "TM-T88II/T86";

                var portOpenResult = orderPrinterHelper.Open(orderPrinterHelper.PortName);
                if (!portOpenResult)
                {
                    return false;
                }

                // One voucher per ticket: each pass repeats Initialize and BeforePrint on the same
                // open port and ends with its own Print. A failed Print stops the loop and its
                // false is returned. An empty list prints nothing and returns true from Open.
                foreach (var item in items)
                {
                    var initializeResult = orderPrinterHelper.Initialize();
                    if (!initializeResult)
                    {
                        return false;
                    }

                    var beforePrintResult = orderPrinterHelper.BeforePrint();
                    if (!beforePrintResult)
                    {
                        return false;
                    }
                    // Rows are at fixed y values from 15 to 165, each 32 high. DrawString results
                    // are not checked here, only Print's.
                    orderPrinterHelper.DrawString(null, "退票凭证", new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 15, 300, 32));
                    orderPrinterHelper.DrawString(null, "影片名称:" + ticketOrderInfo.FilmName, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 30, 300, 32));
                    orderPrinterHelper.DrawString(null, "影厅:" + ticketOrderInfo.HallName, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 45, 300, 32));
                    orderPrinterHelper.DrawString(null, "票号:" + item.TicketNo, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 60, 300, 32));
                    orderPrinterHelper.DrawString(null, "座位号:" + item.RowName + "排" + item.ColName + "座", new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 75, 300, 32));
                    orderPrinterHelper.DrawString(null, "票类:" + item.TicketTypeName, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 90, 300, 32));
                    orderPrinterHelper.DrawString(null, "票价:" + item.Price + ResourceHelper.ToResourceString("元"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 105, 300, 32));

                    // The parentheses add ServiceFee and ChannelFee as numbers before they become
                    // text, so fees of 3 and 2 print as 5. Without them, string concatenation
                    // would print "32". AgentFee gets its own row.
                    orderPrinterHelper.DrawString(null, "增值服务费:" + (item.ServiceFee + item.ChannelFee) + ResourceHelper.ToResourceString("元"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 120, 300, 32));
                    orderPrinterHelper.DrawString(null, "网络代售费:" + item.AgentFee + ResourceHelper.ToResourceString("元"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 135, 300, 32));
                    orderPrinterHelper.DrawString(null, "操作人:" + account, new Font(new FontFamily("黑体"), 12), null, new Rectangle(8, 150, 300, 32));
                    // The refund date row starts at x 16 rather than 8, and its timestamp includes
                    // seconds.
                    orderPrinterHelper.DrawString(null, "退票日期:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(16, 165, 300, 32));
                    portOpenResult = orderPrinterHelper.Print(false);
                    if (!portOpenResult)
                    {
                        break;
                    }
                }
                return portOpenResult;
            }
            finally
            {
                orderPrinterHelper.Close();
            }
        }

        /// <summary>
        /// 打印商品小票
        /// </summary>
        /// <param name="goodOrderInfoModel">订单数据</param>
        /// <param name="isRefund">是否退货</param>
        /// <param name="isPickGood">是否是取货</param>
        /// <returns></returns>
        public bool PrintGoodSaleCheck(GoodOrderInfoModel goodOrderInfoModel, bool isRefund, bool isPickGood, bool isReprint = false)
        {
            // The delegation passes isReprint too, so a reprint keeps its marking on either path.
            if (PrinterName == "其他并口打印机" || PrinterName == "STAR-786")
            {
                var lptPrinter = new LptPrinter(_portType, _port, _baudRate);
                lptPrinter.PrinterName = PrinterName;
                return lptPrinter.PrintGoodSaleCheck(goodOrderInfoModel, isRefund, isPickGood, isReprint);
            }

            var orderPrinterHelper = new OrderPrinterHelper();
            try
            {
                orderPrinterHelper.CutType = "走切";
                orderPrinterHelper.PortName = _portName;
                orderPrinterHelper.Density = "TM-T88II/T86";

                var portOpenResult = orderPrinterHelper.Open(orderPrinterHelper.PortName);
                if (!portOpenResult)
                {
                    return false;
                }

                var initializeResult = orderPrinterHelper.Initialize();
                if (!initializeResult)
                {
                    return false;
                }

                var beforePrintResult = orderPrinterHelper.BeforePrint();
                if (!beforePrintResult)
                {
                    return false;
                }

                // Cinema name and operator account come from IDataService.GetUserModel. The row
                // counter starts at 0 here, so the cinema name sits at y 0 and most rows start at
                // x 0.
                var userModel = Container.GetExportedValue<IDataService>().GetUserModel();
                int i = 0;
                string orderTypeName = "";
                orderPrinterHelper.DrawString(null, userModel.CinemaName, new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                i++;
                // Title precedence: Order type gives 订货 and other types 销售. isRefund overrides
                // that with 退货, and isPickGood overrides everything, so with both flags true the
                // title reads 取货. isReprint appends (补打) to any of them.
                orderTypeName = goodOrderInfoModel.OrderType == SaleGoodMode.Order ? "订货" : "销售";
                if (isRefund)
                {
                    orderTypeName = "退货";
                }
                if (isPickGood)
                {
                    orderTypeName = "取货";
                }
                orderPrinterHelper.DrawString(null, orderTypeName + "小票" + (isReprint ? "(补打)" : ""), new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                i++;
                orderPrinterHelper.DrawString(null, "操作员：" + userModel.Account, new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                i++;
                orderPrinterHelper.DrawString(null, "单号：" + goodOrderInfoModel.OrderId, new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                // The pickup code row appears only for the Order type, and every later row then
                // moves 15 lower.
                if (goodOrderInfoModel.OrderType == SaleGoodMode.Order)
                {
                    i++;
                    orderPrinterHelper.DrawString(null, "取货号：" + goodOrderInfoModel.PickupCode, new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                }
                i++;
                orderPrinterHelper.DrawString(null, "销售日期：" + goodOrderInfoModel.GmtSell.ToString("yyyy-MM-dd HH:mm:ss"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                // The reprint date row is added only for reprints and uses the current clock. The
                // original sale time above comes from GmtSell.
                if (isReprint)
                {
                    i++;
                    orderPrinterHelper.DrawString(null, "补打日期：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                }
                i++;
                orderPrinterHelper.DrawString(null, "==========商品明细==========", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                i++;
                // Column positions for each good: index at x 0, name at 20, unit price at 94,
                // count at 126, amount paid at 160. Every cell is 300 wide, so placement depends
                // only on x.
                orderPrinterHelper.DrawString(null, "序号 商品名   单价 数量 小计", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                i++;
                orderPrinterHelper.DrawString(null, "---------------------------", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));

                // This flag is set inside the goods lambda when any line gets the star. The lambda
                // captures this local along with i and k, so their changes persist after ForEach
                // and drive the footnote and the later row positions.
                var isMemberDiscount=false;

                int k = 0;
                // GoodsList must be non-null because ForEach is called on it directly, and Sum is
                // called on it again at the totals row. k numbers the goods from 1.
                goodOrderInfoModel.GoodsList.ForEach(x =>
                    {
                        k++;
                        // The item name is split by StringHelper.SplitString with 5. The code
                        // reads itemNameList[0], so the split must return at least one piece. Each
                        // further piece gets its own row at x 20 below the good's row.
                        var itemNameList = StringHelper.SplitString(x.ItemName, 5);
                        var mn = "";


                        //如果是会员卡支付
                        if (goodOrderInfoModel.PaymentList != null && goodOrderInfoModel.PaymentList.Exists(y => y.PaymentMethodCode == PaymentWayCode.MemberCard.ToString()))
                        {
                            //且商品是会员卡打折（排除减免）
                            //且有折扣优惠
                            if(x.IsMemberCardDiscount && x.PayAmount < x.ItemPrice * x.ItemCount)
                            {
                                // Worked case for the star: price 10, count 2, paid 18 gives 18 <
                                // 20, so the name prints as *name when the other conditions hold.
                                // Paid 20 gives no star. The payment-list test uses the method
                                // code PaymentWayCode.MemberCard.ToString().
                                mn = "*";
                                isMemberDiscount = true;
                            }
                        }

                         // The good's row is claimed before drawing, so its number, first name
                         // piece, price, count and amount all share y = 15 * i.
                         i++;
                        orderPrinterHelper.DrawString(null, k.ToString(), new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                        orderPrinterHelper.DrawString(null, mn + itemNameList[0], new Font(new FontFamily("黑体"), 12), null, new Rectangle(20, 15 * i, 300, 50));
                        orderPrinterHelper.DrawString(null, x.ItemPrice.ToString(), new Font(new FontFamily("黑体"), 12), null, new Rectangle(94, 15 * i, 300, 50));
                        orderPrinterHelper.DrawString(null, x.ItemCount.ToString(), new Font(new FontFamily("黑体"), 12), null, new Rectangle(126, 15 * i, 300, 50));
                        orderPrinterHelper.DrawString(null, x.PayAmount.ToString(), new Font(new FontFamily("黑体"), 12), null, new Rectangle(160, 15 * i, 300, 50));
                        for (int j = 1; j < itemNameList.Count; j++)
                        {
                            i++;
                            orderPrinterHelper.DrawString(null, itemNameList[j], new Font(new FontFamily("黑体"), 12), null, new Rectangle(20, 15 * i, 300, 50));
                        }
                        // Package contents are listed under the good, one row each at x 20, after
                        // any extra name pieces. A null or empty Packages list adds nothing.
                        if (x.Packages != null && x.Packages.Count > 0)
                        {
                            x.Packages.ForEach(y =>
                            {
                                i++;
                                // Package names longer than 8 characters are cut to their first 8
                                // characters plus "...", so a 10-character name prints as 8
                                // characters and "...". Shorter, blank or null names print as they
                                // are, with null concatenating as empty text. Each line ends with
                                // "  x" and the count.
                                orderPrinterHelper.DrawString(null, (!string.IsNullOrWhiteSpace(y.ItemName) && y.ItemName.Length > 8 ? y.ItemName.Substring(0, 8) + "..." : y.ItemName) + "  x" + y.Count, new Font(new FontFamily("黑体"), 12), null, new Rectangle(20, 15 * i, 300, 50));
                            });
                        }
                    });
                // The footnote explaining the star appears only if at least one good was starred.
                if (isMemberDiscount)
                {
                    i++;
                    orderPrinterHelper.DrawString(null, "注:\"*\"标记为会员卡打折商品", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                }
                // The payment heading switches to 退款明细 for refunds; the rows below list the
                // payments either way.
                var paymentName = "付款明细";
                if (isRefund)
                {
                    paymentName = "退款明细";
                }
                i++;
                orderPrinterHelper.DrawString(null, "----------" + paymentName + "---------", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                // PaymentList may be null: the ?. then skips all payment rows, and the total row
                // below is skipped too.
                goodOrderInfoModel.PaymentList?.ForEach(x =>
                {
                    i++;
                    orderPrinterHelper.DrawString(null, x.PaymentMethodName + ":" + x.PayAmount + "元", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                });

                i++;
                orderPrinterHelper.DrawString(null, "---------------------------", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));

                if (goodOrderInfoModel.PaymentList != null)
                {
                    i++;
                    // The total is the sum of every payment's PayAmount, not of the goods'
                    // amounts.
                    var totalPayAmount = goodOrderInfoModel.PaymentList.Sum(x => x.PayAmount);
                    orderPrinterHelper.DrawString(null, "合计:" + totalPayAmount + "元", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                }
                // The item count total is drawn at x 120 without advancing i, so it shares the
                // total's row. When PaymentList is null and the total row is not added, it shares
                // the row of the dashed line above instead.
                orderPrinterHelper.DrawString(null, "总数:" + goodOrderInfoModel.GoodsList.Sum(x => x.ItemCount) + "件", new Font(new FontFamily("黑体"), 12), null, new Rectangle(120, 15 * i, 300, 50));
                i++;
                // Cash received and change share one row, at x 0 and x 120.
                orderPrinterHelper.DrawString(null, "实收:" + goodOrderInfoModel.CashReality + "元", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                orderPrinterHelper.DrawString(null, "找零:" + goodOrderInfoModel.CashOddChange + "元", new Font(new FontFamily("黑体"), 12), null, new Rectangle(120, 15 * i, 300, 50));

                //非退货情况下
                if (!isRefund)
                {
                    // The tip is printed for every non-refund slip, including pickups and
                    // reprints.
                    i++;
                    orderPrinterHelper.DrawString(null, "温馨提示:取货后不支持退货", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                }
                // After all rows are drawn, Print's result is returned; the DrawString results
                // above are not checked.
                return orderPrinterHelper.Print(false);
            }
            finally
            {
                orderPrinterHelper.Close();
            }
        }

        /// <summary>
        /// 打印日结单-卖品销售明细
        /// </summary>
        public bool PrintGoodSalesStatus(int saleCount, int refundCount, decimal totalAmount, List<GoodSalesDetailModel> goods)
        {
            // Same two-name delegation. All four report arguments go to LptPrinter unchanged.
            if (PrinterName == "其他并口打印机" || PrinterName == "STAR-786")
            {
                var lptPrinter = new LptPrinter(_portType, _port, _baudRate);
                lptPrinter.PrinterName = PrinterName;
                return lptPrinter.PrintGoodSalesStatus(saleCount, refundCount, totalAmount, goods);
            }

            var orderPrinterHelper = new OrderPrinterHelper();
            try
            {
                orderPrinterHelper.CutType = "走切";
                orderPrinterHelper.PortName = _portName;
                orderPrinterHelper.Density = "TM-T88II/T86";

                var portOpenResult = orderPrinterHelper.Open(orderPrinterHelper.PortName);
                if (!portOpenResult)
                {
                    return false;
                }

                var initializeResult = orderPrinterHelper.Initialize();
                if (!initializeResult)
                {
                    return false;
                }

                var beforePrintResult = orderPrinterHelper.BeforePrint();
                if (!beforePrintResult)
                {
                    return false;
                }

                // The seller's account and LoginDateTime come from the user model. The login time
                // is printed as the start time of the period.
                var userModel = Container.GetExportedValue<IDataService>().GetUserModel();
                int i = 0;
                orderPrinterHelper.DrawString(null, userModel.CinemaName, new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                orderPrinterHelper.DrawString(null, "卖品销售明细", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                orderPrinterHelper.DrawString(null, "销售员: " + userModel.Account, new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                orderPrinterHelper.DrawString(null, "开始时间: " + userModel.LoginDateTime.ToString("yyyy-MM-dd HH:mm:ss"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                i++;
                // The counts are printed as passed in; this method does not compute them from
                // goods.
                orderPrinterHelper.DrawString(null, "销售和取货数量: " + saleCount, new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                orderPrinterHelper.DrawString(null, "退货数量: " + refundCount, new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                // "0.00" always shows two decimals, so 12.5 prints as 12.50.
                orderPrinterHelper.DrawString(null, "总金额: " + totalAmount.ToString("0.00"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                // A row of spaces is drawn as a blank spacer before the column header.
                orderPrinterHelper.DrawString(null, "                           ", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                // The column header spans three rows, and the texts are padded with spaces to line
                // up over the columns drawn below.
                orderPrinterHelper.DrawString(null, "卖品名称    销售和  退货  小计", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                i++;
                orderPrinterHelper.DrawString(null, "            取货数  数数  小计", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                i++;
                orderPrinterHelper.DrawString(null, "            量                ", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                i++;
                orderPrinterHelper.DrawString(null, "==============================", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));

                // Goods rows are drawn only when goods passes IsNotNullOrEmpty. Otherwise the
                // report ends after the header and the double line.
                if (goods.IsNotNullOrEmpty())
                {
                    goods.ForEach(x =>
                    {
                        i++;
                        var itemNameList = StringHelper.SplitString(x.GoodName, 5);
                        // This report uses narrower cells: name 75 wide at x 0, sale count at 80,
                        // refund count at 120, and amount at 155 formatted "0.00".
                        orderPrinterHelper.DrawString(null, itemNameList[0], new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 75, 50));
                        orderPrinterHelper.DrawString(null, x.SaleCount.ToString(), new Font(new FontFamily("黑体"), 12), null, new Rectangle(80, 15 * i, 60, 50));
                        orderPrinterHelper.DrawString(null, x.RefundCount.ToString(), new Font(new FontFamily("黑体"), 12), null, new Rectangle(120, 15 * i, 45, 50));
                        orderPrinterHelper.DrawString(null, x.SaleAmount.ToString("0.00"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(155, 15 * i, 60, 50));
                        // Extra name pieces go on their own rows under the first, in the name
                        // column only.
                        if (itemNameList.Count > 1)
                        {
                            for (int j = 1; j < itemNameList.Count; j++)
                            {
                                i++;
                                orderPrinterHelper.DrawString(null, itemNameList[j], new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 75, 50));
                            }
                        }
                        i++;
                        // A dashed separator closes each good, after its extra name rows.
                        orderPrinterHelper.DrawString(null, "-----------------------------", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                    });
                }
                return orderPrinterHelper.Print(false);
            }
            finally
            {
                orderPrinterHelper.Close();
            }
        }

        /// <summary>
        /// 打印第三方支付
        /// </summary>
        public bool PrintThirdPayment(ThirdPaymentPrintModel thirdPaymentPrintModel)
        {
            // Same two-name delegation. The payment model goes to LptPrinter unchanged.
            if (PrinterName == "其他并口打印机" || PrinterName == "STAR-786")
            {
                var lptPrinter = new LptPrinter(_portType, _port, _baudRate);
                lptPrinter.PrinterName = PrinterName;
                return lptPrinter.PrintThirdPayment(thirdPaymentPrintModel);
            }

            var orderPrinterHelper = new OrderPrinterHelper();
            try
            {
                orderPrinterHelper.CutType = "走切";
                orderPrinterHelper.PortName = _portName;
                orderPrinterHelper.Density = "TM-T88II/T86";

                var portOpenResult = orderPrinterHelper.Open(orderPrinterHelper.PortName);
                if (!portOpenResult)
                {
                    return false;
                }

                var initializeResult = orderPrinterHelper.Initialize();
                if (!initializeResult)
                {
                    return false;
                }

                var beforePrintResult = orderPrinterHelper.BeforePrint();
                if (!beforePrintResult)
                {
                    return false;
                }

                // Only the operator account is read from the user model. Title, order id and
                // amount come from the argument.
                var userModel = Container.GetExportedValue<IDataService>().GetUserModel();
                int i = 0;
                orderPrinterHelper.DrawString(null, thirdPaymentPrintModel.Title, new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                i++;
                orderPrinterHelper.DrawString(null, "订单号:" + thirdPaymentPrintModel.OrdId, new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                i++;
                // Money is concatenated without a number format, so it prints as its default text
                // form.
                orderPrinterHelper.DrawString(null, "金额:" + thirdPaymentPrintModel.Money, new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                i++;
                orderPrinterHelper.DrawString(null, "操作员:" + userModel.Account, new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));
                i++;
                // The time comes from the current clock, not from the payment model.
                orderPrinterHelper.DrawString(null, "时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 300, 50));

                return orderPrinterHelper.Print(false);
            }
            finally
            {
                orderPrinterHelper.Close();
            }
        }

        /// <summary>
        /// Always delegates to a new LptPrinter built from the port settings, with no PrinterName
        /// check, and PrinterName is not copied onto it.
        /// </summary>
        public bool PrintSaleInfo(GoodsReportModel goodsReportModel)
        {
            var lptPrinter = new LptPrinter(_portType, _port, _baudRate);
            return lptPrinter.PrintSaleInfo(goodsReportModel);
        }

        /// <summary>
        /// 打印电影票销售情况统计
        /// </summary>
        public bool PrintSaleStatus(SalesStatusModel model)
        {
            // Same two-name delegation. The whole sales model goes to LptPrinter.
            if (PrinterName == "其他并口打印机" || PrinterName == "STAR-786")
            {
                var lptPrinter = new LptPrinter(_portType, _port, _baudRate);
                lptPrinter.PrinterName = PrinterName;
                return lptPrinter.PrintSaleStatus(model);
            }

            var orderPrinterHelper = new OrderPrinterHelper();
            try
            {
                orderPrinterHelper.CutType = "走切";
                orderPrinterHelper.PortName = _portName;
                orderPrinterHelper.Density = "TM-T88II/T86";

                var portOpenResult = orderPrinterHelper.Open(orderPrinterHelper.PortName);
                if (!portOpenResult)
                {
                    return false;
                }

                var initializeResult = orderPrinterHelper.Initialize();
                if (!initializeResult)
                {
                    return false;
                }

                var beforePrintResult = orderPrinterHelper.BeforePrint();
                if (!beforePrintResult)
                {
                    return false;
                }

                // The seller and start time come from the user model, as in the goods sales
                // report; the figures come from the model argument.
                var userModel = Container.GetExportedValue<IDataService>().GetUserModel();
                int i = 0;
                orderPrinterHelper.DrawString(null, userModel.CinemaName, new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                orderPrinterHelper.DrawString(null, "销售情况", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                orderPrinterHelper.DrawString(null, "销售员: " + userModel.Account, new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                orderPrinterHelper.DrawString(null, "开始时间: " + userModel.LoginDateTime.ToString("yyyy-MM-dd HH:mm:ss"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                // Amounts are formatted "0.00", while counts print as plain numbers followed by 张.
                orderPrinterHelper.DrawString(null, "影票售出: " + model.TicketAmount.ToString("0.00"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                orderPrinterHelper.DrawString(null, "影票售出数量: " + model.SaleCount + "张", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                orderPrinterHelper.DrawString(null, "影票退票: " + model.TicketRefundAmount.ToString("0.00"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                orderPrinterHelper.DrawString(null, "影票退票数量: " + model.RefundCount + "张", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                orderPrinterHelper.DrawString(null, "卖品售出: " + model.GoodAmount.ToString("0.00"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                orderPrinterHelper.DrawString(null, "卖品退货金额: " + model.GoodRefundAmount.ToString("0.00"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                // A row of spaces separates the totals from the payment breakdown.
                orderPrinterHelper.DrawString(null, "                           ", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                orderPrinterHelper.DrawString(null, "详细信息           小计", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                i++;
                orderPrinterHelper.DrawString(null, "-----------------------", new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 200, 50));
                // Payment rows are drawn only when PaymentItems passes IsNotNullOrEmpty. Each row
                // puts the name in a 100-wide cell at x 0 and the amount, formatted "0.00", in an
                // 80-wide cell at x 120.
                if (model.PaymentItems.IsNotNullOrEmpty())
                {
                    model.PaymentItems.ForEach(x =>
                    {
                        i++;
                        orderPrinterHelper.DrawString(null, x.PaymentName, new Font(new FontFamily("黑体"), 12), null, new Rectangle(0, 15 * i, 100, 50));
                        orderPrinterHelper.DrawString(null, x.Amount.ToString("0.00"), new Font(new FontFamily("黑体"), 12), null, new Rectangle(120, 15 * i, 80, 50));
                    });
                }
                // Print's result is the method's result, and Close runs afterwards from finally.
                return orderPrinterHelper.Print(false);
            }
            finally
            {
                orderPrinterHelper.Close();
            }
        }
    }
}
