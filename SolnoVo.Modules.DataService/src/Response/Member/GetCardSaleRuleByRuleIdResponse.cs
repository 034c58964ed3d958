namespace SolnoVo.Modules.DataService.Response.Member
{
    using System.Collections.Generic;
    using Contract.Models.Member;
    using Newtonsoft.Json;

    /// <summary>
    /// 根据规则编码获取会员卡销售规则响应实体
    /// </summary>
    public class GetCardSaleRuleByRuleIdResponse
    {
        /// <summary>
        /// 卡编码
        /// </summary>
        [JsonProperty(PropertyName = "ruleCode")]
        public long RuleCode { get; set; }

        /// <summary>
        /// 卡名称
        /// </summary>
        [JsonProperty(PropertyName = "cardName")]
        public string CardName { get; set; }

        /// <summary>
        /// 会员卡类型
        /// </summary>
        [JsonProperty(PropertyName = "cardType")]
        public CardTypeEnum CardType { get; set; }

        /// <summary>
        /// 卡类型名称
        /// </summary>
        [JsonProperty(PropertyName = "cardTypeName")]
        public string CardTypeName { get; set; }

        /// <summary>
        /// 过期时间
        /// </summary>
        [JsonProperty(PropertyName = "expireDate")]
        public string ExprieDate { get; set; }

        /// <summary>
        /// 会员卡绑定要求
        /// </summary>
        [JsonProperty(PropertyName = "cardRequire")]
        public List<string> CardReqire { get; set; }

        /// <summary>
        /// 卡成本
        /// </summary>
        [JsonProperty(PropertyName = "cardCost")]
        public long CardCost { get; set; }

        /// <summary>
        /// 首次充值最少
        /// </summary>
        [JsonProperty(PropertyName = "rechargeMin")]
        public long MinRecharge { get; set; }

        /// <summary>
        /// 会员卡金额
        /// </summary>
        [JsonProperty(PropertyName = "cardAmount")]
        public long CardAmount { get; set; }

        /// <summary>
        /// 续费金额
        /// </summary>
        [JsonProperty(PropertyName = "renewalFee")]
        public decimal RenewalFee { get; set; }

        /// <summary>
        /// 充值有效期
        /// </summary>
        [JsonProperty(PropertyName = "rechargeExpireMonth")]
        public int RechargeExpireMonth { get; set; }
        
        /// <summary>
        /// 优惠信息
        /// </summary>
        [JsonProperty(PropertyName = "promo")]
        public PromoInfo Promo { get; set; }

        /// <summary>
        /// 入会费
        /// </summary>
        [JsonProperty(PropertyName = "membershipFee")]
        public decimal MembershipFee { get; set; }
    }
}
