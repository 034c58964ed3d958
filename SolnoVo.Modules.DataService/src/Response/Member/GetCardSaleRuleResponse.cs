/*
 * Describes the terms for issuing a card, deserialized by Newtonsoft.Json. It covers identity and
 * type, fees and amounts, renewal settings, and an optional promotion held as PromoInfo.
 */
using SolnoVo.Contract.Models.Member;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.Member
{
    public class GetCardSaleRuleResponse
    {
        /// <summary>
        /// 卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }

        /// <summary>
        /// 卡名称
        /// </summary>
        [JsonProperty(PropertyName = "cardName")]
        public string CardName { get; set; }

        /// <summary>
        /// 卡类型
        /// </summary>
        [JsonProperty(PropertyName = "cardType")]
        public CardTypeEnum CardType { get; set; }

        /// <summary>
        /// 卡类型名称
        /// </summary>
        [JsonProperty(PropertyName = "cardTypeName")]
        public string CardTypeName { get; set; }

        /// <summary>
        /// 到期时间
        /// </summary>
        [JsonProperty(PropertyName = "expireDate")]
        public string ExprieDate { get; set; }

        /// <summary>
        /// 办卡条件,基本资料
        /// </summary>
        [JsonProperty(PropertyName = "cardRequire")]
        public List<string> CardReqire { get; set; }

        /// <summary>
        /// 办卡费用
        /// </summary>
        [JsonProperty(PropertyName = "cardCost")]
        public long CardCost { get; set; }

        /// <summary>
        /// 最少充值金额
        /// </summary>
        [JsonProperty(PropertyName = "rechargeMin")]
        public long MinRecharge { get; set; }

        /// <summary>
        /// 初始卡储值金额
        /// </summary>
        [JsonProperty(PropertyName = "cardAmount")]
        public long CardAmount { get; set; }

        /// <summary>
        /// 续费金额
        /// </summary>
        [JsonProperty(PropertyName = "renewalFee")]
        public decimal RenewalFee { get; set; }

        /// <summary>
        /// 续费时间
        /// </summary>
        [JsonProperty(PropertyName = "rechargeExpireMonth")]
        public int RechargeExpireMonth { get; set; }

        /// <summary>
        /// 推荐活动
        /// </summary>
        [JsonProperty(PropertyName = "promo")]
        public PromoInfo Promo { get; set; }

        /// <summary>
        /// 换卡费用
        /// </summary>
        [JsonProperty(PropertyName = "changeCost")]
        public decimal ChangeCost { get; set; }

        /// <summary>
        /// 次卡限买张数
        /// </summary>
        [JsonProperty(PropertyName = "cardMaxTickets")]
        public int CardMaxTickets { get; set; }

        /// <summary>
        /// 会费
        /// </summary>
        [JsonProperty(PropertyName = "membershipFee")]
        public decimal MembershipFee { get; set; }


    }
}
