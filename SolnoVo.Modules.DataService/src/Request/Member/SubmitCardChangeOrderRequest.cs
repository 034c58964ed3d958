/*
 * Submits an order that swaps member cards: OldCardNo names the card being replaced and CardNo the
 * other card. It carries the order and paid amounts, card cost and card amount as longs, plus
 * payment ways, remark, change type, password and a cached token. Optional member details travel
 * in the nested MemberInfo object, serialised under "memberInfo". The constructor only sets the
 * API name, and every other field, including the out order id, is left to the caller.
 */
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// By their comments, OrderAmount, CardCost and CardAmount are scaled by 100, so 25.50 is sent
    /// as 2550. Being longs, any amount left unset is 0. Nothing in this class ties the amounts to
    /// each other.
    /// </summary>
    public class SubmitCardChangeOrderRequest : RequestBase
    {
        public SubmitCardChangeOrderRequest()
        {
            // The constructor creates neither MemberCard nor PaymentList, so both stay null until
            // assigned; the comment on MemberCard says it is filled only when chm is true.
            Api = ApiName.YKSE_SOLNOVO_ORDER_SUBMITCARDCHANGEORDER;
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
        /// 密码
        /// </summary>
        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }

        /// <summary>
        /// 流水缓存token
        /// </summary>
        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        /// <summary>
        /// 成本价。乘以100
        /// </summary>
        [JsonProperty(PropertyName = "cardCost")]
        public long CardCost { get; set; }

        /// <summary>
        /// 会员卡售价、充值金额。乘以100
        /// </summary>
        [JsonProperty(PropertyName = "cardAmount")]
        public long CardAmount { get; set; }

        /// <summary>
        /// 被换卡的卡号
        /// </summary>
        [JsonProperty(PropertyName = "oldCardNo")]
        public string OldCardNo { get; set; }

        /// <summary>
        /// 通过会员卡号或手机号查询出的用户信息字段做赋值，只有chm=true的情况下才能赋值传入
        /// </summary>
        [JsonProperty(PropertyName = "memberInfo")]
        public MemberInfo MemberCard { get; set; }

        /// <summary>
        /// 支付方式集合
        /// </summary>
        [JsonProperty(PropertyName = "paymentList")]
        public List<PaymentWay> PaymentList { get; set; }
        
        /// <summary>
        /// 交易备注
        /// </summary>
        [JsonProperty(PropertyName = "remark")]
        public string Remark { get; set; }

        /// <summary>
        /// 换卡类型  progdtlThree父节点的UDC码  NoedmProgdtlThreeProgramTypecode=DSCR
        /// </summary>
        [JsonProperty(PropertyName = "changeType")]
        public string ChangeType { get; set; }

        /// <summary>
        /// 会员信息
        /// </summary>
        public class MemberInfo
        {
            /// <summary>
            /// 会员名称
            /// </summary>
            [JsonProperty(PropertyName = "name")]
            public string Name { get; set; }

            /// <summary>
            /// 会员手机
            /// </summary>
            [JsonProperty(PropertyName = "mobile")]
            public string Mobile { get; set; }

            /// <summary>
            /// 证件类型
            /// </summary>
            [JsonProperty(PropertyName = "idCardType")]
            public int IdCardType
            {
                // IdCardType is an int, so it has no absent value: member info built without it
                // carries 0. This nested MemberInfo is a separate type from the MemberInfo nested
                // in SubmitCardOrderRequest, which also has PhotoLink, so one cannot be assigned
                // to the other.
                get;
                set;
            }

            /// <summary>
            /// 证件号码
            /// </summary>
            [JsonProperty(PropertyName = "idCardNo")]
            public string IdCardNo { get; set; }

            /// <summary>
            /// 生日,yyyy-MM-dd
            /// </summary>
            [JsonProperty(PropertyName = "birthday")]
            public string Birthday { get; set; }
        }
    }
}
