/*
 * Terms for opening a card: card number, policy code and name, card type and its name, expiry, a
 * requirements list, cost, minimum recharge, face value, recharge validity in months, a promotion,
 * change cost, added amount, ticket limit and membership fee. The list and promotion are null
 * until assigned.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel.Composition;

namespace SolnoVo.Contract.Models.Member
{
    public class OpenCardInfoModel
    {
        public string CardNo { get; set; }

        public long PolicyCode { get; set; }
        public string CardPolicy { get; set; }
        public CardTypeEnum CardType { get; set; }

        public string CardTypeName { get; set; }
        public string ExpireDate { get; set; }

        public List<string> CardRequire { get; set; }

        public Decimal CardCost { get; set; }
        public Decimal MinRecharge { get; set; }
        public Decimal FaceValue { get; set; }
        public int RechargeExpireMonth { get; set; }

        public PromoInfoModel Promo { get; set; }

        public Decimal ChangeCost { get; set; }
        public Decimal AddMoneyAmt { get; set; }
        public int CardMaxTickets { get; set; }
        public Decimal MembershipFee { get; set; }
    }
}
