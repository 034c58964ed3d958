using SolnoVo.Contract.Models.Priter;
using SolnoVo.Contract.Models.Ticket;
using System.Collections.Generic;

namespace SolnoVo.Modules.PrinterService.Interface
{
    /// <summary>
    /// 打印机操作接口
    /// </summary>
    public interface IPrinter
    {
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        bool Print(List<TicketLayoutModel> items );

        /// <summary>
        /// 打印多张票
        /// </summary>
        /// <param name="ticketOrderInfo"></param>
        /// <returns></returns>
        bool PrintTickets(TicketOrderInfo ticketOrderInfo);

        /// <summary>
        /// 打印票
        /// </summary>
        /// <param name="ticketOrderInfo"></param>
        /// <param name="ticketInfo"></param>
        /// <returns></returns>
        bool PrintTicket(TicketOrderInfo ticketOrderInfo, TicketInfo ticketInfo);

        /// <summary>
        /// Prints refund vouchers for the given tickets; the return value reports success.
        /// </summary>
        bool PrintRefundVoucher(List<TicketInfo> items);
    }
}
