/*
 * One recharge record deserialized by Newtonsoft.Json. It holds the card and paid amounts, the
 * balance before the trade, timing, payment method, item type and a refund flag. The amounts are
 * longs and the trade time is a DateTime.
 */
using SolnoVo.Modules.DataService.Common;
using Newtonsoft.Json;
using System;
namespace SolnoVo.Modules.DataService.Response.Member
{
    public class GetRechargesResponse
    {

        /// <summary>
        /// 卡金额
        /// </summary>
        [JsonProperty(PropertyName = "cardAmount")]
        public long CardAmount { get; set; }

        /// <summary>
        /// 实付金额
        /// </summary>
        [JsonProperty(PropertyName = "payAmount")]
        public long PayAmount { get; set; }

        /// <summary>
        /// 交易前卡
        /// </summary>
        [JsonProperty(PropertyName = "cardBalanceBeforeTrade")]
        public long BeforeBalance { get; set; }


        /// <summary>
        /// 交易时间
        /// </summary>
        [JsonProperty(PropertyName = "tradeTime")]
        public DateTime TradeTime { get; set; }

        /// <summary>
        /// 影院名称
        /// </summary>
        [JsonProperty(PropertyName = "cinemaName")]
        public string CinemaName { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        [JsonProperty(PropertyName = "orderNo")]
        public string OrderNo { get; set; }

        /// <summary>
        /// 是否退款
        /// </summary>
        [JsonProperty(PropertyName = "refund")]
        public bool Refund { get; set; }

        /// <summary>
        /// 支付方式名称
        /// </summary>
        [JsonProperty(PropertyName = "payMethodName")]
        public string PayMethodName { get; set; }

        /// <summary>
        /// 充值周期
        /// </summary>
        [JsonProperty(PropertyName = "chargeDays")]
        public int ChargeDays { get; set; }

        /// <summary>
        /// 无效时间
        /// </summary>
        [JsonProperty(PropertyName = "expireDate")]
        public string ExpireDate { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        [JsonProperty(PropertyName = "payCode")]
        public string PayCode { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        [JsonProperty(PropertyName = "itemType")]
        public string ItemType { get; set; }

        /// <summary>
        /// 类型名称
        /// </summary>
        [JsonProperty(PropertyName = "itemTypeText")]
        public string ItemTypeName { get; set; }
    }
}
