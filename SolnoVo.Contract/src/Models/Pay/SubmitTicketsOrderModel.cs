/*
 * Describes tickets to submit: total price, workstation and seat lists grouped by schedule. It is
 * shaped like CreateOrderModel but has no outer order id or payment list.
 */
using System;
using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Pay
{
    public class SubmitTicketsOrderModel
    {
        public decimal TotalPrice { get; set; }

        public string Workstation { get; set; }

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

            /// <summary>
            /// Extends the CreateOrderModel seat with an activity code, a manual-change flag with
            /// ChangePrice, and a merchandise id with point number and point price. Nothing here
            /// ties IsManualModify to ChangePrice or recomputes any fee.
            /// </summary>
            public class Seat
            {
                public string AreaTypeId { get; set; }

                public string SeatCode { get; set; }

                public string ActivityCode { get; set; }

                public string TicketTypeId { get; set; }

                public string TicketTypeName { get; set; }

                public decimal TicketTypePrice { get; set; }

                public decimal AreaTypeFee { get; set; }

                public decimal ServiceFee { get; set; }

                public bool IsManualModify { get; set; }

                public decimal ChangePrice { get; set; }

                public string MerchandiseId { get; set; }

                public int PointNum { get; set; }

                public decimal PointPrice { get; set; }
            }
        }
    }
}
