/*
 * Full detail of one ticket order as read from the service: the schedule, film, hall and channel,
 * the operator and workstation, the order's status, price and paid amount, and a list of
 * TicketInfo entries for its tickets. Each TicketInfo holds its seat, ticket and area type, price
 * parts and fees, and two Payment lists, one for how it was paid and one for how it was refunded.
 * Dates are non-nullable and amounts are decimal, so an omitted date reads as DateTime.MinValue
 * and an omitted amount as 0.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.Pay
{
    class GetOrderInfoResponse
    {
        /// <summary>
        /// ScheduleId and the film, hall and channel fields below describe the screening the order
        /// belongs to, all kept as strings.
        /// </summary>
        [JsonProperty(PropertyName = "scheduleId")]
        public string ScheduleId { get; set; }

        [JsonProperty(PropertyName = "channelCode")]
        public string ChannelCode { get; set; }

        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        [JsonProperty(PropertyName = "filmDimensionalName")]
        public string FilmDimensionalName { get; set; }

        [JsonProperty(PropertyName = "filmLanguageName")]
        public string FilmLanguageName { get; set; }

        [JsonProperty(PropertyName = "filmCode")]
        public string FilmCode { get; set; }

        [JsonProperty(PropertyName = "filmName")]
        public string FilmName { get; set; }

        [JsonProperty(PropertyName = "gmtCreate")]
        public DateTime GmtCreate { get; set; }

        [JsonProperty(PropertyName = "hallCode")]
        public string HallCode { get; set; }

        [JsonProperty(PropertyName = "hallName")]
        public string HallName { get; set; }

        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

        [JsonProperty(PropertyName = "operatorUserName")]
        public string OperatorUserName { get; set; }

        [JsonProperty(PropertyName = "startDateTime")]
        public DateTime StartDateTime { get; set; }

        [JsonProperty(PropertyName = "channelTypeCode")]
        public string ChannelTypeCode { get; set; }

        [JsonProperty(PropertyName = "channelType")]
        public string ChannelType { get; set; }

        [JsonProperty(PropertyName = "orderStatus")]
        public string OrderStatus { get; set; }

        [JsonProperty(PropertyName = "printCode")]
        public string PrintCode { get; set; }

        /// <summary>
        /// Duration is a bare int with no unit stated here.
        /// </summary>
        [JsonProperty(PropertyName = "duration")]
        public int Duration { get; set; }

        /// <summary>
        /// Both flags default to false when their fields are absent.
        /// </summary>
        [JsonProperty(PropertyName = "throughFlag")]
        public bool ThroughFlag { get; set; }

        [JsonProperty(PropertyName = "allocateFlag")]
        public bool AllocateFlag { get; set; }

        /// <summary>
        /// OrderCategory and OrderType are integer codes, unlike the string OrderStatus and
        /// ChannelTypeCode; their meanings are not spelled out here.
        /// </summary>
        [JsonProperty(PropertyName = "orderCategory")]
        public int OrderCategory { get; set; }

        [JsonProperty(PropertyName = "orderType")]
        public int OrderType { get; set; }

        /// <summary>
        /// PayAmount and OrderPrice are read separately; nothing here derives one from the other.
        /// </summary>
        [JsonProperty(PropertyName = "payAmount")]
        public decimal PayAmount { get; set; }

        [JsonProperty(PropertyName = "mobile")]
        public string Mobile { get; set; }

        [JsonProperty(PropertyName = "orderPrice")]
        public decimal OrderPrice { get; set; }

        /// <summary>
        /// Stays null when the JSON lacks ticketInfos, so callers iterating it need a null check.
        /// </summary>
        [JsonProperty(PropertyName = "ticketInfos")]
        public List<TicketInfo> TicketInfos { get; set; }

        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }

        [JsonProperty(PropertyName = "workstationName")]
        public string WorkstationName { get; set; }

        /// <summary>
        /// RefundAccount and GmtRefund are read whatever the order's status; with no refund data in
        /// the JSON they stay null and DateTime.MinValue.
        /// </summary>
        [JsonProperty(PropertyName = "refundAccount")]
        public string RefundAccount { get; set; }

        [JsonProperty(PropertyName = "gmtRefund")]
        public DateTime GmtRefund { get; set; }

        /// <summary>
        /// 影票；金额以分计，SeatRowNo/SeatColunmNo 为座位行列，RowNo/ColunmNo 为影厅行列
        /// </summary>
        public class TicketInfo
        {
            [JsonProperty(PropertyName = "seatTypeCode")]
            public string SeatTypeCode { get; set; }
            [JsonProperty(PropertyName = "seatRowNo")]
            public int SeatRowNo { get; set; }
            /// <summary>
            /// The JSON names seatColunmNo and colunmNo must stay spelled as the service sends
            /// them; renaming the C# properties does not affect JSON mapping, but changing these
            /// strings stops the fields being filled.
            /// </summary>
            [JsonProperty(PropertyName = "seatColunmNo")]
            public int SeatColunmNo { get; set; }
            [JsonProperty(PropertyName = "rowNo")]
            public int RowNo { get; set; }
            [JsonProperty(PropertyName = "colunmNo")]
            public int ColunmNo { get; set; }
            [JsonProperty(PropertyName = "ticketNo")]
            public string TicketNo { get; set; }
            [JsonProperty(PropertyName = "serialNo")]
            public string SerialNo { get; set; }
            [JsonProperty(PropertyName = "infoCode")]
            public string InfoCode { get; set; }
            /// <summary>
            /// Section, seat code, row name and column name are the text forms of the seat, beside
            /// the numeric positions above.
            /// </summary>
            [JsonProperty(PropertyName = "sectionCode")]
            public string SectionCode { get; set; }
            [JsonProperty(PropertyName = "sectionName")]
            public string SectionName { get; set; }
            [JsonProperty(PropertyName = "seatCode")]
            public string SeatCode { get; set; }
            [JsonProperty(PropertyName = "rowName")]
            public string RowName { get; set; }
            [JsonProperty(PropertyName = "colName")]
            public string ColName { get; set; }
            /// <summary>
            /// Ticket type and area type each come as an id and a name, with TicketTypePrice and
            /// AreaTypeFee as their amounts.
            /// </summary>
            [JsonProperty(PropertyName = "ticketTypeId")]
            public string TicketTypeId { get; set; }
            [JsonProperty(PropertyName = "ticketTypeName")]
            public string TicketTypeName { get; set; }
            [JsonProperty(PropertyName = "ticketTypePrice")]
            public decimal TicketTypePrice { get; set; }
            [JsonProperty(PropertyName = "areaTypeId")]
            public string AreaTypeId { get; set; }
            [JsonProperty(PropertyName = "areaTypeName")]
            public string AreaTypeName { get; set; }
            /// <summary>
            /// OriginalPrice, Price and the fee fields are read independently; no total is computed
            /// from them here.
            /// </summary>
            [JsonProperty(PropertyName = "originalPrice")]
            public decimal OriginalPrice { get; set; }
            [JsonProperty(PropertyName = "price")]
            public decimal Price { get; set; }
            [JsonProperty(PropertyName = "agentFee")]
            public decimal AgentFee { get; set; }
            [JsonProperty(PropertyName = "areaTypeFee")]
            public decimal AreaTypeFee { get; set; }
            [JsonProperty(PropertyName = "channelFee")]
            public decimal ChannelFee { get; set; }
            [JsonProperty(PropertyName = "serviceFee")]
            public decimal ServiceFee { get; set; }
            /// <summary>
            /// An omitted printCount reads as 0.
            /// </summary>
            [JsonProperty(PropertyName = "printCount")]
            public int PrintCount { get; set; }
            /// <summary>
            /// Status is held per ticket, apart from the order-level OrderStatus.
            /// </summary>
            [JsonProperty(PropertyName = "status")]
            public string Status { get; set; }
            /// <summary>
            /// PaymentList and RefundPaymentList share the Payment type; either stays null when
            /// absent from the JSON.
            /// </summary>
            [JsonProperty(PropertyName = "paymentList")]
            public List<Payment> PaymentList { get; set; }
            [JsonProperty(PropertyName = "refundPaymentList")]
            public List<Payment> RefundPaymentList { get; set; }
        }

        /// <summary>
        /// Declared at order level rather than inside TicketInfo, but TicketInfo's two lists are
        /// its users here; it pairs a method code and name with a decimal amount.
        /// </summary>
        public class Payment
        {
            [JsonProperty(PropertyName = "paymentMethodCode")]
            public string PaymentMethodCode { get; set; }
            [JsonProperty(PropertyName = "paymentMethodName")]
            public string PaymentMethodName { get; set; }
            [JsonProperty(PropertyName = "payAmount")]
            public decimal PayAmount { get; set; }
        }
    }
}
