/*
 * Requests the refund of a recharge order by order id and card number. It carries the refund
 * amount, payment ways, reason, operator and workstation ids, a cached token and a cash-back
 * switch. Unlike the card refund request, the constructor only sets the API name and leaves
 * OutRefundId null.
 */
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.Member
{
    public class RefundRechargeOrderRequest : RequestBase
    {
        public RefundRechargeOrderRequest()
        {
            // OutRefundId is not filled here, so it stays null unless the caller sets it; by its
            // own comment, the cloud side then generates one.
            Api = ApiName.YKSE_SOLNOVO_ORDER_REFUNDRECHARGEORDER;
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
        /// 订单号
        /// </summary>
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

        /// <summary>
        /// 自定义退款单号可不传。为null时卡云端生成。WH00631+年月日时分秒+3位数自动序列号（每2003001起），自管生成保证唯一即可。 退款单号（销售HO开头，储值WH）
        /// </summary>
        [JsonProperty(PropertyName = "outRefundId")]
        public string OutRefundId { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary>
        [JsonProperty(PropertyName = "refundAmount")]
        public Int64 RefundAmount { get; set; }

        /// <summary>
        /// 支付方式集合
        /// </summary>
        [JsonProperty(PropertyName = "paymentList")]
        public List<PaymentWay> PaymentList { get; set; }


        /// <summary>
        /// 退单原因
        /// </summary>
        [JsonProperty(PropertyName = "reason")]
        public string Reason { get; set; }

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
        /// 缓存token
        /// </summary>
        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        /// <summary>
        /// Backing field for IsReturnBack. As a bool it starts false, so cash-back, which the
        /// property comment marks as true, is off unless the property is set.
        /// </summary>
        private bool _isReturnBack;
        /// <summary>
        /// 是否激活退现  true:退现
        /// </summary>
        [JsonProperty(PropertyName = "isReturnBack")]
        public bool IsReturnBack
        {
            // The getter and setter only pass the field through, adding no check or side effect.
            get { return _isReturnBack; }
            set { _isReturnBack = value; }
        }
    }
}
