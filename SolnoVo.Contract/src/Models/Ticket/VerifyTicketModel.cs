/*
 * Holds one ticket as shown when it is verified: film, show time, hall and seat, area and ticket
 * type, the fee breakdown, payments, who sold it and where, and refund details. Three members are
 * computed on read rather than stored: the end time, a combined service fee and a refund-time
 * string.
 */
using SolnoVo.Contract.Models.Pay;
using System;
using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Ticket
{
    public class VerifyTicketModel
    {
        public string FilmLinkId { get; set; }
        public string FilmName { get; set; }

        public DateTime StartDateTime { get; set; }
        /// <summary>
        /// Adds Duration minutes to StartDateTime, so a 14:30 start with a Duration of 95 ends at
        /// 16:05.
        /// </summary>
        public DateTime EndShowTime { get { return StartDateTime.AddMinutes(Duration); } }

        public string HallCode { get; set; }
        public string HallName { get; set; }
        public string SeatCode { get; set; }
        public string AreaTypeCode { get; set; }
        public string AreaTypeName { get; set; }
        public string TicketTypeName { get; set; }
        public decimal ChannelFee { get; set; }
        public decimal TicketTypePrice { get; set; }
        /// <summary>
        /// The shown fee is platform plus channel fee. For example, ServiceFee 3 and ChannelFee 1.5
        /// give 4.5.
        /// </summary>
        public decimal DisplayServiceFee { get { return ServiceFee + ChannelFee; } }

        public decimal Price { get; set; }
        public decimal AgentFee { get; set; }
        public decimal AreaTypeFee { get; set; }
        public decimal ServiceFee { get; set; }

        public string ColName { get; set; }
        public string RowName { get; set; }

        public int Duration { get; set; }

        public List<PaymentWayModel> PaymentList { get; set; }

        public VerifyStatus VerifyStatus { get; set; }

        public string Seller { get; set; }
        public DateTime GmtSell { get; set; }

        public string WorkstationName { get; set; }

        public string RefundAcount { get; set; }
        public DateTime GmtRefund { get; set; }

        public string GmtRefundString
        {
            get
            {
                // The default DateTime stands for "no refund time set" and yields an empty string.
                // Any other value is formatted as year-month-day and 24-hour hour:minute.
                if (GmtRefund != default(DateTime))
                {
                    return GmtRefund.ToString("yyyy-MM-dd HH:mm");
                }
                return "";
            }
        }

        public List<PaymentWayModel> RefundPaymentList { get; set; }
    }
}
