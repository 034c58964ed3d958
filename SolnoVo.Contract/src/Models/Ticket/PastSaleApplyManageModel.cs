/*
 * One past-sale application record: application number, film, show start time, hall, amount,
 * ticket type and count, creator, application time and an ApplyManageStatus value.
 */
using System;

namespace SolnoVo.Contract.Models.Ticket
{
    public class PastSaleApplyManageModel
    {
        public string PastSaleApplyNo { get; set; }

        public string FilmLinkId { get; set; }

        public string FilmName { get; set; }

        public DateTime StartDateTime { get; set; }

        public string HallCode { get; set; }

        public string HallName { get; set; }

        public decimal Amount { get; set; }

        public string TicketTypeId { get; set; }

        public string TicketTypeName { get; set; }

        public int TicketCount { get; set; }

        public string CreateUser { get; set; }

        public DateTime ApplyTime { get; set; }

        public ApplyManageStatus Status { get; set; }
    }
}
