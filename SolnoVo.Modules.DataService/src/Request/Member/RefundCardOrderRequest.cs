/*
 * Requests the refund of a sold card. The request carries the card number; the card amount, card
 * cost, refund amount and destroy fee as 64-bit integers; the payment ways, reason, operator and
 * workstation ids; and a cached token. The constructor sets the API name and also gives each
 * instance its own refund id.
 */
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// The attributes, not the property names, decide the keys: RefundCostAmount is written as
    /// refundCardCost, Operator as operatorUserId and WorkStation as workstationId. PaymentList
    /// stays null until the caller assigns it.
    /// </summary>
    public class RefundCardOrderRequest:RequestBase
    {
        public RefundCardOrderRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_ORDER_REFUNDCARDORDER;
            // Each new instance gets a fresh Guid formatted with "N", which gives 32 hex digits
            // without hyphens, so OutRefundId is non-null unless the caller overwrites it. To send
            // the same id twice, reuse the instance or copy the value, because a new instance gets
            // a new id.
            OutRefundId = Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// 租户编号
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// out_refund_id可不传，传入该值时并发退单时以最先退单为主。为null时接口生成
        /// </summary>
        [JsonProperty(PropertyName = "outRefundId")]
        public string OutRefundId { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }

        /// <summary>
        /// 退卡金额
        /// </summary>
        [JsonProperty(PropertyName = "refundCardAmount")]
        public Int64 RefundCardAmount { get; set; }

        /// <summary>
        /// 卡成本
        /// </summary>
        [JsonProperty(PropertyName = "refundCardCost")]
        public Int64 RefundCostAmount { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary>
        [JsonProperty(PropertyName = "refundAmount")]
        public Int64 RefundAmount { get; set; }

        /// <summary>
        /// 操作员编号
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string Operator { get; set; }

        /// <summary>
        /// 工作站编号
        /// </summary>
        [JsonProperty(PropertyName = "workstationId")]
        public string WorkStation { get; set; }

        /// <summary>
        /// 退单原因
        /// </summary>
        [JsonProperty(PropertyName = "reason")]
        public string Reason { get; set; }

        /// <summary>
        /// 支付方式集合
        /// </summary>
        [JsonProperty(PropertyName = "paymentList")]
        public List<PaymentWay> PaymentList { get; set; }

        /// <summary>
        /// 缓存token
        /// </summary>
        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        /// <summary>
        /// 销毁手续费
        /// </summary>
        [JsonProperty(PropertyName = "destroyFee")]
        public Int64 DestroyFee { get; set; }
    }
}
