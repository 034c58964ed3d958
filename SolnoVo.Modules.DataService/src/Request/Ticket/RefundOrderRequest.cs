/*
 * Describes a ticket refund. It names the cinema, schedule and sales terminal, the refund order
 * number and the ticket ids on it, the cash actually returned and its payment ways, a reason and
 * the operator. The constructor binds it to the refund API. PaymentWay comes from the Common
 * namespace and is the same type the payment-method response lists use.
 */
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 退票
    /// </summary>
    internal class RefundOrderRequest : RequestBase
    {
        public RefundOrderRequest()
        {
            // IsPlayThrough and IsReturnBack are bools, so each is written as true or false, and
            // an unset one sends false. Amount is the cash total refunded, and PaymentList lists
            // the payment ways for that amount; the two are set independently. TicketNoList and
            // PaymentList stay null until assigned.
            Api = ApiName.YKSE_SOLNOVO_ORDER_REFUNDORDER;
        }
        /// <summary>
        /// 购票方影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 订场系统排期Id
        /// </summary>
        [JsonProperty(PropertyName = "scheduleId")]
        public string ScheduleId { get; set; }

        /// <summary>
        /// 销售终端Id
        /// </summary>
        [JsonProperty(PropertyName = "workstationId")]
        public string WorkstationId { get; set; }

        /// <summary>
        /// 销售终端名称
        /// </summary>
        [JsonProperty(PropertyName = "workstationName")]
        public string WorkstationName { get; set; }

        /// <summary>
        /// 是否退通兑票，true-是，false-否
        /// </summary>
        [JsonProperty(PropertyName = "isPlayThrough")]
        public bool IsPlayThrough { get; set; }

        /// <summary>
        /// 第三方流水号
        /// </summary>
        [JsonProperty(PropertyName = "outId")]
        public string OutId { get; set; }

        /// <summary>
        /// 退票单号
        /// </summary>
        [JsonProperty(PropertyName = "orderNo")]
        public string OrderNo { get; set; }

        /// <summary>
        /// 退票单上的票ID清单
        /// </summary>
        [JsonProperty(PropertyName = "ticketNoList")]
        public List<string> TicketNoList { get; set; }

        /// <summary>
        /// 实退现金
        /// </summary>
        [JsonProperty(PropertyName = "amount")]
        public decimal Amount { get; set; }

        /// <summary>
        /// 是否退回检票兑奖，true-是，false-否
        /// </summary>
        [JsonProperty(PropertyName = "isReturnBack")]
        public bool IsReturnBack { get; set; }

        /// <summary>
        /// 实退金额的支付方式列表
        /// </summary>
        [JsonProperty(PropertyName = "paymentList")]
        public List<PaymentWay> PaymentList { get; set; }

        /// <summary>
        /// 退票原因
        /// </summary>
        [JsonProperty(PropertyName = "reason")]
        public string Reason { get; set; }

        /// <summary>
        /// 操作人id
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }
    }
}
