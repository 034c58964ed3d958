/*
 * Defines the printing contract: IPrinterService builds printers and drives cash boxes, and the
 * printers it returns do the printing. Ticket and goods printers both extend ICashBox and
 * IMemberPrinter, so either can open a cash box and print card-opening, recharge and consumption
 * slips besides its own documents. Ticket and goods printers can each be created with no arguments
 * or with explicit printer settings, while the member printer has only the no-argument form.
 */
using System.Collections.Generic;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.More;
using SolnoVo.Contract.Models.Priter;
using SolnoVo.Contract.Models.Ticket;

namespace SolnoVo.Contract.Interface.PrinterService
{
    public interface IPrinterService
    {
        ITicketPrinter CreateTicketPrinter();

        /// <summary>
        /// Takes the printer kind and port kind as strings, not as the PrinterType and PortType
        /// enums; isTicketLandscape and isRolate180 share their names with ITicketPrinter
        /// properties.
        /// </summary>
        ITicketPrinter CreateTicketPrinter(
            string printerType,
            string printerName,
            string portType,
            int port,
            int baudRate,
            int speed,
            bool isTicketLandscape,
            bool isWinFormMode,
            bool isRolate180
            );

        /// <summary>
        /// 获取打印机驱动名称集合
        /// </summary>
        /// <returns></returns>
        List<PrinterNameModel> GetPrinterNameList();
        void OpenPrintSystemServer();
        IGoodPrinter CreateGoodPrinter();

        /// <summary>
        /// Unlike the ticket form, this takes a layoutName in place of the landscape and rotation
        /// flags, matching IGoodPrinter.LayoutName.
        /// </summary>
        IGoodPrinter CreateGoodPrinter(
            string printerType,
            string printerName,
            string portType,
            int port,
            int baudRate,
            int speed,
            string layoutName,
            bool isWinFormMode
            );

        IMemberPrinter CreateMemberPrinter();

        /// <summary>
        /// This cash box call sits on the service, apart from ICashBox.OpenCashBox on each printer;
        /// OpenCashBoxTest picks a box by CashBoxType.
        /// </summary>
        bool OpenCashBox();
        /// <summary>
        /// 钱箱测试
        /// </summary>
        bool OpenCashBoxTest(CashBoxType cashBoxType);

        /// <summary>
        /// 获取钱箱
        /// </summary>
        List<Models.Frame.KeyValueModel> GetCashBoxList();
    }

    public interface ITicketPrinter : ICashBox, IMemberPrinter
    {
        bool IsPrintTestMode { get; set; }
        string PrinterName { get; set; }
        bool IsTicketLandscape { get; set; }
        bool IsRolate180 { get; set; }

        bool PrintTickets(TicketOrderInfo ticketOrderInfo, out List<TicketInfo> ticketInfos);
        bool PrintTicket(TicketOrderInfo ticketOrderInfo, TicketInfo ticketInfo);
        bool PrintRefundVoucher(TicketOrderInfo ticketOrderInfo, List<TicketInfo> items);
        /// <summary>
        /// This overload prints one TicketInfo against an explicit TicketLayoutModel list, while
        /// the other takes only the order and fills a TicketInfo list through its out parameter.
        /// </summary>
        bool PrintTickets(TicketOrderInfo ticketOrderInfo, TicketInfo ticketInfo, List<TicketLayoutModel> ticketLayoutModels);
    }

    public interface IGoodPrinter : ICashBox, IMemberPrinter
    {
        string LayoutName { get; set; }
        string PrinterName { get; set; }

        /// <summary>
        /// isReprint defaults to false, so callers may leave it out; isRefund and isPickGood must
        /// always be given.
        /// </summary>
        bool PrintGoodSaleCheck(
            GoodOrderInfoModel goodOrderInfoModel,
            bool isRefund,
            bool isPickGood,
            bool isReprint = false
            );
        /// <summary>
        /// 打印商品销售报表信息
        /// </summary>
        /// <param name="goodsReportModel">商品报表数据</param>
        /// <returns></returns>
        bool PrintSaleInfo(GoodsReportModel goodsReportModel);
        /// <summary>
        /// 销售状况汇总（饼形图）
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        bool PrintSaleStatus(SalesStatusModel model);
        /// <summary>
        /// 卖品销售情况
        /// </summary>
        /// <returns></returns>
        bool PrintGoodSalesStatus(int saleCount, int refundCount, decimal totalAmount, List<GoodSalesDetailModel> goods);
        /// <summary>
        /// 第三方支付打单
        /// </summary>
        /// <param name="thirdPaymentPrintModel"></param>
        /// <returns></returns>
        bool PrintThirdPayment(ThirdPaymentPrintModel thirdPaymentPrintModel);
        /// <summary>
        /// 打印换卡信息
        /// </summary>
        /// <param name="oldCardInfoModel"></param>
        /// <param name="newCardInfoModel"></param>
        /// <param name="orderId"></param>
        bool PrintChangeCard(CardInfoModel oldCardInfoModel, OpenCardInfoModel newCardInfoModel, string orderId, decimal changeFee);
    }

    public interface IMemberPrinter
    {
        bool PrintOpenCardInfo(MemberPrintModel memberPrintModel);
        bool PrintRechargeInfo(MemberPrintModel memberPrintModel);
        bool PrintMemberConsume(MemberPrintModel memberPrintModel);
    }

    public interface ICashBox
    {
        bool OpenCashBox();
    }
}
