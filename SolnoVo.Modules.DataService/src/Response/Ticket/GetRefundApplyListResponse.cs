/*
 * One refund application read from JSON: its cinema, hall, film and showtime, the refund amount
 * and status, and a list of refunded tickets. Each ticket has seat labels, a price and two lists
 * of the same Payment type, one for how it was paid and one for how it is refunded. Properties are
 * bound by their JsonProperty keys, except in Payment, where Newtonsoft matches JSON names to
 * property names without regard to case. Missing keys leave null strings and lists, zero amounts
 * and DateTime.MinValue.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// CreateUser is bound to a capitalised CreateUser key, but Newtonsoft falls back to
    /// case-insensitive matching on read, so a createUser key also fills it. ApplyStatus stays a
    /// raw string.
    /// </summary>
    class GetRefundApplyListResponse
    {
        /// <summary>
        /// Read from the same cinemaLinkId key that the schedule and seat responses use for their
        /// cinema id.
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 申请退款唯一号
        /// </summary>
        [JsonProperty(PropertyName = "refundApplyNo")]
        public string RefundApplyNo { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        [JsonProperty(PropertyName = "applyNo")]
        public string ApplyNo { get; set; }

        /// <summary>
        /// 影厅代码
        /// </summary>
        [JsonProperty(PropertyName = "hallCode")]
        public string HallCode { get; set; }

        /// <summary>
        /// 影厅名称
        /// </summary>
        [JsonProperty(PropertyName = "hallName")]
        public string HallName { get; set; }

        /// <summary>
        /// 影片Id
        /// </summary>
        [JsonProperty(PropertyName = "filmLinkId")]
        public string FilmLinkId { get; set; }

        /// <summary>
        /// 影片名
        /// </summary>
        [JsonProperty(PropertyName = "filmName")]
        public string FilmName { get; set; }

        /// <summary>
        /// 放映开始时间
        /// </summary>
        [JsonProperty(PropertyName = "startDateTime")]
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary>
        [JsonProperty(PropertyName = "amount")]
        public decimal Amount { get; set; }

        /// <summary>
        /// 退款人
        /// </summary>
        [JsonProperty(PropertyName = "CreateUser")]
        public string CreateUser { get; set; }


        /// <summary>
        /// 退款时间
        /// </summary>
        [JsonProperty(PropertyName = "applyTime")]
        public DateTime ApplyTime { get; set; }

        /// <summary>
        /// 退款状态
        /// </summary>
        [JsonProperty(PropertyName = "applyStatus")]
        public string ApplyStatus { get; set; }

        /// <summary>
        /// 退款券信息
        /// </summary>
        [JsonProperty(PropertyName = "ticketList")]
        public List<Ticket> TicketList { get; set; }

        /// <summary>
        /// One refunded ticket. RowName and ColName are labels only, and no numeric row or column
        /// comes with them. PaymentList and RefundPaymentList are independent lists, and nothing
        /// here ties their sums to the decimal Price.
        /// </summary>
        public class Ticket
        {
            /// <summary>
            /// 券号
            /// </summary>
            [JsonProperty(PropertyName = "ticketNo")]
            public string TicketNo { get; set; }

            /// <summary>
            /// 行名
            /// </summary>
            [JsonProperty(PropertyName = "rowName")]
            public string RowName { get; set; }

            /// <summary>
            /// 列名
            /// </summary>
            [JsonProperty(PropertyName = "colName")]
            public string ColName { get; set; }

            /// <summary>
            /// 票种名称
            /// </summary>
            [JsonProperty(PropertyName = "ticketTypeName")]
            public string TicketTypeName { get; set; }

            /// <summary>
            /// 券实际售价
            /// </summary>
            [JsonProperty(PropertyName = "price")]
            public decimal Price { get; set; }

            /// <summary>
            /// 订单支付方式信息
            /// </summary>
            [JsonProperty(PropertyName = "paymentList")]
            public List<Payment> PaymentList { get; set; }

            /// <summary>
            /// 退款方式
            /// </summary>
            [JsonProperty(PropertyName = "refundPaymentList")]
            public List<Payment> RefundPaymentList { get; set; }

            /// <summary>
            /// Has no JsonProperty attributes, so binding rests on Newtonsoft's name matching:
            /// paymentMethodCode or PaymentMethodCode both fill PaymentMethodCode, and renaming a
            /// property here changes which key it reads. PayAmount is decimal, so entries of 30.50
            /// and 19.50 sum to exactly 50.00.
            /// </summary>
            public class Payment
            {
                /// <summary>
                /// 订单支付方式代码
                /// </summary>
                public string PaymentMethodCode { get; set; }

                /// <summary>
                /// 订单支付方式名称
                /// </summary>
                public string PaymentMethodName { get; set; }

                /// <summary>
                /// 实际交易额（回购、退款总额）
                /// 发生信单退款时，退款方式为“信单退款”的退款金额汇总值
                /// </summary>
                public decimal PayAmount { get; set; }
            }
        }
    }
}
