/*
 * One member trade record read from the service, with the cinema, order and item type, the amounts
 * paid and charged to the card, the card balance before the trade, and charge days and an expiry
 * date.
 */
using Newtonsoft.Json;
using System;

namespace SolnoVo.Modules.DataService.Response.Member
{
    class QueryMemberTradeResponse
    {
        [JsonProperty(PropertyName = "cinema_link_id")]
        public string CinemaLinkId { get; set; }

        [JsonProperty(PropertyName = "cinema_name")]
        public string CinemaName { get; set; }

        /// <summary>
        /// TradeTime stays a string, while ExpireDate below is parsed as a date.
        /// </summary>
        [JsonProperty(PropertyName = "trade_time")]
        public string TradeTime { get; set; }

        [JsonProperty(PropertyName = "order_no")]
        public string OrderNo { get; set; }

        [JsonProperty(PropertyName = "item_type")]
        public string ItemType { get; set; }

        [JsonProperty(PropertyName = "item_type_text")]
        public string ItemTypeText { get; set; }

        [JsonProperty(PropertyName = "pay_amount")]
        public int PayAmount { get; set; }

        [JsonProperty(PropertyName = "card_amount")]
        public int CardAmount { get; set; }

        [JsonProperty(PropertyName = "card_balance_before_trade")]
        public int CardBalanceBeforeTrade { get; set; }

        [JsonProperty(PropertyName = "pay_method_name")]
        public string PayMethodName { get; set; }

        [JsonProperty(PropertyName = "charge_days")]
        public int ChargeDays { get; set; }

        /// <summary>
        /// Nullable, so a record without an expiry date keeps null rather than DateTime.MinValue.
        /// </summary>
        [JsonProperty(PropertyName = "expire_date")]
        public DateTime? ExpireDate { get; set; }
    }
}
