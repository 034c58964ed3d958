/*
 * Describes a ticket order to create: an outer order id, total price, workstation and payments,
 * plus seat lists grouped by schedule. Each Schedule gives its show time, ids and through flag and
 * holds one Seat per ticket.
 */
using System;
using System.Collections.Generic;
using SolnoVo.Contract.Models.Ticket;

namespace SolnoVo.Contract.Models.Pay
{
    public class CreateOrderModel
    {
        public string OutOrderId { get; set; }

        public decimal TotalPrice { get; set; }

        public string Workstation { get; set; }

        public List<PaymentWayModel> PaymentList { get; set; }

        public List<Schedule> ScheduleList { get; set; }

        public class Schedule
        {
            public DateTime ShowDateTime { get; set; }

            public string ScheduleId { get; set; }

            public string ScheduleKey { get; set; }

            /// <summary>
            /// 常规场次可以没有订座ID
            /// </summary>
            public string LockOrderId { get; set; }

            public bool ThroughFlag { get; set; }

            public List<Seat> TicketList { get; set; }

            public class Seat
            {
                public string AreaTypeId { get; set; }

                public string SeatCode { get; set; }

                public string TicketTypeId { get; set; }

                public string TicketTypeName { get; set; }

                public decimal TicketTypePrice { get; set; }

                /// <summary>
                /// Ticket price, area fee and service fee are stored separately. Nothing here sums
                /// them or checks them against TotalPrice, so the caller must keep them consistent.
                /// </summary>
                public decimal AreaTypeFee { get; set; }

                public decimal ServiceFee { get; set; }
            }
        }
    }
}
