namespace SolnoVo.Modules.DataService.Response.Member
{
    using System.Collections.Generic;
    using SolnoVo.Contract.Models.Member;
    using Newtonsoft.Json;

    /// <summary>
    /// 获取会员卡集合响应实体
    /// </summary>
    public class GetCardsResponse
    {
        /// <summary>
        /// 账户Id
        /// </summary>
        [JsonProperty(PropertyName = "accountId")]
        public string AccountId { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }

        /// <summary>
        /// 会员姓名
        /// </summary>
        [JsonProperty(PropertyName = "userName")]
        public string UserName { get; set; }

        /// <summary>
        /// 会员手机号
        /// </summary>
        [JsonProperty(PropertyName = "mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// 卡类型 (1:实体卡，3：虚拟卡)
        /// </summary>
        [JsonProperty(PropertyName = "cardType")]
        public CardTypeEnum CardType { get; set; }

        /// <summary>
        /// 卡类型名称
        /// </summary>
        [JsonProperty(PropertyName = "cardTypeName")]
        public string CardTypeName { get; set; }

        /// <summary>
        /// 卡规则编码
        /// </summary>
        [JsonProperty(PropertyName = "cardRuleCode")]
        public string CardRuleCode { get; set; }

        /// <summary>
        /// 卡名称
        /// </summary>
        [JsonProperty(PropertyName = "cardName")]
        public string CardName { get; set; }

        /// <summary>
        /// 账户余额
        /// </summary>
        [JsonProperty(PropertyName = "amount")]
        public long Amount { get; set; }

        /// <summary>
        /// 过期时间
        /// </summary>
        [JsonProperty(PropertyName = "expireDate")]
        public string ExpireDate { get; set; }

        /// <summary>
        /// 证件号
        /// </summary>
        [JsonProperty(PropertyName = "idNo")]
        public string IDNo { get; set; }

        /// <summary>
        /// 卡最低充值金额
        /// </summary>
        [JsonProperty(PropertyName = "rechargeMin")]
        public long MinRecharge { get; set; }

        /// <summary>
        /// 卡成本
        /// </summary>
        [JsonProperty(PropertyName = "cardCost")]
        public long CardCost { get; set; }

        /// <summary>
        /// 积分余额
        /// </summary>
        [JsonProperty(PropertyName = "memberPoints")]
        public long MemberPoints { get; set; }

        /// <summary>
        /// 出生日期
        /// </summary>
        [JsonProperty(PropertyName = "birthday")]
        public string Birthday { get; set; }

        /// <summary>
        /// 操作路径
        /// </summary>
        [JsonProperty(PropertyName = "optTypes")]
        public List<OptTypes> OptTypesList { get; set; }

        /// <summary>
        /// 允许执行的操作类型集合
        /// </summary>
        [JsonProperty(PropertyName = "canOperTypeList")]
        public List<string> CandOperTypeList { get; set; }

        /// <summary>
        /// 卡状态
        /// </summary>
        [JsonProperty(PropertyName = "cardStatus")]
        public CardStatusEnum CardStatus { get; set; }

        /// <summary>
        /// 卡状态名称
        /// </summary>
        [JsonProperty(PropertyName = "cardStatusName")]
        public string CardStatusName { get; set; }

        /// <summary>
        /// 办理卡的影院ID
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 办理卡的影院名称
        /// </summary>
        [JsonProperty(PropertyName = "cinemaName")]
        public string CinemaName { get; set; }

        /// <summary>
        /// 续费金额
        /// </summary>
        [JsonProperty(PropertyName = "renewalFee")]
        public decimal RenewalFee { get; set; }

        /// <summary>
        /// 充值有效期(单位：月)
        /// </summary>
        [JsonProperty(PropertyName = "rechargeExpireMonth")]
        public int RechargeExpireMonth { get; set; }

        /// <summary>
        /// 优惠信息
        /// </summary>
        [JsonProperty(PropertyName = "promoList")]
        public List<PromoInfo> Promos { get; set; }

        /// <summary>
        /// 照片路径
        /// </summary>
        [JsonProperty(PropertyName = "photoLink")]
        public string PhotoLink { get; set; }

        /// <summary>
        /// 卡冻结原因
        /// </summary>
        [JsonProperty(PropertyName = "freezeReason")]
        public string FreezeReason { get; set; }

        /// <summary>
        /// 换卡费
        /// </summary>
        [JsonProperty(PropertyName = "changeCost")]
        public long ChangeCost { get; set; }

        /// <summary>
        /// 入会费
        /// </summary>
        [JsonProperty(PropertyName = "membershipFee")]
        public int MembershipFee { get; set; }

        /// <summary>
        /// 卡最大可操作欠券张数
        /// </summary>
        [JsonProperty(PropertyName = "cardMaxTickets")]
        public int CardMaxTickets { get; set; }

        /// <summary>
        /// 有效欠券数量
        /// </summary>
        [JsonProperty(PropertyName = "usefulBenTickets")]
        public int UsefulBenTickets { get; set; }

        /// <summary>
        /// 卡注销手续费
        /// </summary>
        [JsonProperty(PropertyName = "destroyFee")]
        public decimal DestroyFee { get; set; }

        /// <summary>
        /// 是否允许接受回款
        /// </summary>
        [JsonProperty(PropertyName = "cashReplenish")]
        public bool CashReplenish { get; set; }

        /// <summary>
        /// 是否验证手机号
        /// </summary>
        [JsonProperty(PropertyName = "validateMobile")]
        public bool ValidateMobile { get; set; }
        
        /// <summary>
        /// 操作路径
        /// </summary>
        public class OptTypes
        {
            /// <summary>
            /// 操作类型
            /// </summary>
            [JsonProperty(PropertyName = "optType")]
            public string OptType { get; set; }

            /// <summary>
            /// 操作类型是否可用状态
            /// </summary>
            [JsonProperty(PropertyName = "enable")]
            public bool Enable { get; set; }

            /// <summary>
            /// 类型是否可用说明
            /// </summary>
            [JsonProperty(PropertyName = "message")]
            public string Message { get; set; }
        }
    }
}
