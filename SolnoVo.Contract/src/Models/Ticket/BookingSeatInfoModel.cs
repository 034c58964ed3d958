/*
 * Describes a seat booking: order id, remark, booker, date, identifier type and value, seat count,
 * the schedule and its seats.
 */
using System;
using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Ticket
{
    public class BookingSeatInfoModel
    {
        public string BookingOrderId { get; set; }

        public string Remark { get; set; }

        public string BookingUser { get; set; }

        public DateTime BookingDate { get; set; }

        public string IdentifierType { get; set; }

        public string Identifier { get; set; }

        public int SeatNum { get; set; }

        public string DisplaySaleStatus
        {
            // Returns 可售 (for sale) when Schedule.SaleStatus is true, otherwise 不可售. Schedule must
            // be set before this is read.
            get
            {
                if (Schedule.SaleStatus)
                {
                    return "可售";
                }
                return "不可售";
            }
        }

        public ScheduleInfoModel Schedule { get; set; }

        public List<SeatInfoModel> Seats { get; set; }
    }
}
