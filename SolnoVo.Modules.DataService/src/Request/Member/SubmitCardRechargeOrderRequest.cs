/*
 * Submits a recharge order for an existing card number. It carries the order and paid amounts and
 * the recharge amount as longs, plus payment ways, remark, operator and workstation ids, and a
 * list of activity codes. Unlike the card sale orders, it has no password, member info or card
 * cost.
 */
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// CardAmount is the recharge scaled by 100, so recharging 100.00 sends 10000. ActivityCodes is
    /// a list sent as activityCodeList, whereas the sale orders send a single activityCode string.
    /// </summary>
    public class SubmitCardRechargeOrderRequest : RequestBase
    {
        public SubmitCardRechargeOrderRequest()
        {
            // Only the API name is set here; ActivityCodes and PaymentList stay null until the
            // caller assigns them.
            Api = ApiName.YKSE_SOLNOVO_ORDER_SUBMITCARDRECHARGEORDER;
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
        /// 外部订单号
        /// </summary>
        [JsonProperty(PropertyName = "outOrderId")]
        public string OutOrderId { get; set; }

        /// <summary>
        /// 订单金额。乘以100（小计时的显示）
        /// </summary>
        [JsonProperty(PropertyName = "orderAmount")]
        public long OrderAmount { get; set; }

        /// <summary>
        /// 实收金额
        /// </summary>
        [JsonProperty(PropertyName = "payAmount")]
        public long PayAmount { get; set; }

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
        /// 会员卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }

        /// <summary>
        /// 充值金额。乘以100
        /// </summary>
        [JsonProperty(PropertyName = "cardAmount")]
        public long CardAmount { get; set; }

        /// <summary>
        /// 交易备注 
        /// </summary>
        [JsonProperty(PropertyName = "remark")]
        public string Remark { get; set; }

        /// <summary>
        /// 支付方式集合
        /// </summary>
        [JsonProperty(PropertyName = "paymentList")]
        public List<PaymentWay> PaymentList { get; set; }

        /// <summary>
        /// 活动编码
        /// </summary>
        [JsonProperty(PropertyName = "activityCodeList")]
        public List<string> ActivityCodes { get; set; }
    }
}
