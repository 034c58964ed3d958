/*
 * Submits an order that sells an activated card by card number. It carries the order and paid
 * amounts, card cost, card amount and membership fee as longs, plus payment ways, remark, activity
 * code, password and a mobile-check switch. Member details go in the nested MemberInfoNode under
 * "memberInfo". Unlike the other order requests, the operator and workstation properties are named
 * OperatorUserId and WorkStationId, matching their JSON keys.
 */
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// Amounts are longs scaled by 100 per their comments, so a 30.00 cost is sent as 3000.
    /// ValidateMobile is a bool that starts false, so the mobile check its comment describes is off
    /// unless set.
    /// </summary>
    public class SubmitCardSoldOrderRequest : RequestBase
    {
        public SubmitCardSoldOrderRequest()
        {
            // The constructor sets only the API name; MemberInfo and PaymentList stay null until
            // assigned, and by its comment, MemberInfo is filled only when chm is true.
            Api = ApiName.YKSE_SOLNOVO_ORDER_SUBMITCARDSOLDORDER;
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
        public string OperatorUserId { get; set; }

        /// <summary>
        /// 工作站编号
        /// </summary>
        [JsonProperty(PropertyName = "workstationId")]
        public string WorkStationId { get; set; }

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
        /// 通过会员卡号或手机号查询出的用户信息字段做赋值，只有chm=true的情况下才能赋值传入
        /// </summary>
        [JsonProperty(PropertyName = "memberInfo")]
        public MemberInfoNode MemberInfo { get; set; }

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
        /// 激活前先验证手机号
        /// </summary>
        [JsonProperty(PropertyName = "validateMobile")]
        public bool ValidateMobile { get; set; }

        /// <summary>
        /// 活动编码
        /// </summary>
        [JsonProperty(PropertyName = "activityCode")]
        public string ActivityCode { get; set; }

        /// <summary>
        /// 入会费
        /// </summary>
        [JsonProperty(PropertyName = "membershipFee")]
        public long MembershipFee { get; set; }

        /// <summary>
        /// 会员信息
        /// </summary>
        public class MemberInfoNode
        {
            /// <summary>
            /// 会员姓名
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
                // IdCardType is an int with no null state, so member info built without it carries
                // 0. MemberInfoNode is a type of its own, separate from the MemberInfo classes
                // nested in the other order requests.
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

            /// <summary>
            /// 照片链接
            /// </summary>
            [JsonProperty(PropertyName = "photoLink")]
            public string PhotoLink { get; set; }
        }
    }
}
