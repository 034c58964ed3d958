/*
 * One row of a member card trade history, holding raw values and Display properties that format
 * them for showing. Each Display property returns -- for a benefit card trade whose ItemType is
 * anything but CARD_CHARGE, so such rows show no amount, days or expiry.
 */
using System;

namespace SolnoVo.Contract.Models.Member
{
    public class QueryMemberTradeModel
    {
        public string CinemaLinkId { get; set; }
        public string CinemaName { get; set; }
        public string TradeTime { get; set; }
        public string OrderNo { get; set; }
        public string ItemType { get; set; }
        public string ItemTypeText { get; set; }
        public decimal PayAmount { get; set; }
        public string DisplayPayAmount
        {
            get
            {
                // E.g. BENEFIT with CARD_CHARGE shows the amount, while BENEFIT with any other
                // item type shows --; the item type match is exact.
                if (CardType == CardTypeEnum.BENEFIT && ItemType != "CARD_CHARGE")
                {
                    return "--";
                }
                // C2 formats as currency with two decimals in the current culture.
                return PayAmount.ToString("C2");
            }
        }

        public decimal CardAmount { get; set; }
        public decimal CardBalanceBeforeTrade { get; set; }
        public string PayMethodName { get; set; }
        public int ChargeDays { get; set; }
        public string DisplayChargeDays
        {
            get
            {
                if (CardType == CardTypeEnum.BENEFIT && ItemType != "CARD_CHARGE")
                {
                    return "--";
                }
                return ChargeDays.ToString();
            }
        }


        public DateTime? ExpireDate { get; set; }
        public string DisplayExpireDate
        {
            get
            {
                if (CardType == CardTypeEnum.BENEFIT && ItemType != "CARD_CHARGE")
                {
                    return "--";
                }
                // A charge row without an ExpireDate also shows --; otherwise the date is written
                // as four-digit year, month and day.
                if (ExpireDate.HasValue)
                {
                    return ExpireDate.Value.ToString("yyyy-MM-dd");
                }
                return "--";
            }
        }

        public CardTypeEnum CardType { get; set; }
    }
}
