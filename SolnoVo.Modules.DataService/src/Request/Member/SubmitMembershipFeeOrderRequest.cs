/*
 * Request body for submitting a membership fee order. It carries the lease and cinema ids, an
 * outside order id, order and pay amounts, operator and workstation ids, the card number with the
 * member's token, the fee, a remark and the list of payment ways. The three amounts are decimals,
 * so a value such as 29.90 stays exactly 29.90 with no binary rounding. PaymentList starts null
 * and must be assigned before entries are added.
 */
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.Member
{
    class SubmitMembershipFeeOrderRequest : RequestBase
    {
        public SubmitMembershipFeeOrderRequest()
        {
            // Nothing in this class ties OrderAmount, PayAmount and MembershipFee together; each
            // is sent exactly as assigned.
            Api = ApiName.YKSE_SOLNOVO_ORDER_SUBMITMEMBERSHIPFEEORDER;
        }

        #region ---属性列表---

        /// <summary>
        /// 租户id
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        /// <summary>
        /// POS id
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }


        /// <summary>
        /// 客户端用于标识订单的外部id，最大64字符
        /// </summary>
        [JsonProperty(PropertyName = "outOrderId")]
        public string OutOrderId { get; set; }

        /// <summary>
        /// 订单金额
        /// </summary>
        [JsonProperty(PropertyName = "orderAmount")]
        public decimal OrderAmount { get; set; }

        /// <summary>
        /// 支付金额
        /// </summary>
        [JsonProperty(PropertyName = "payAmount")]
        public decimal PayAmount { get; set; }

        /// <summary>
        /// 操作员id
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }

        /// <summary>
        /// POS编号
        /// </summary>
        [JsonProperty(PropertyName = "workstationId")]
        public string WorkstationId { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }

        /// <summary>
        /// 记录会员登录后的令牌 
        /// </summary>
        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        /// <summary>
        /// 缴费金额
        /// </summary>
        [JsonProperty(PropertyName = "membershipFee")]
        public decimal MembershipFee { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [JsonProperty(PropertyName = "remark")]
        public string Remark { get; set; }

        /// <summary>
        /// 支付方式列表
        /// </summary>
        [JsonProperty(PropertyName = "paymentList")]
        public List<PaymentWay> PaymentList { get; set; }

        #endregion
    }
}
