/*
 * Describes the outcome of a card order: card number, expiry as text, amount, a count of useful
 * tickets, the activity name and the gifted coupons. There is one CouponGift per template, with
 * its count. Three status strings are defined as constants.
 */
using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Pay
{
    public class CardOrderResultModel
    {
        public const string DOING = "DOING";

        public const string SUCCESS = "SUCCESS";

        public const string FAIILURE = "FAILURE";

        public string OrderProcessType { get; set; }

        public string CardNo { get; set; }

        public string ExpireDate { get; set; }

        public decimal CardAmount { get; set; }

        public int UsefulBenTickets { get; set; }

        public string ActivityName { get; set; }

        public List<CouponGift> CouponGiftInfos { get; set; }

        public class CouponGift
        {
            public string CouponTemplateCode { get; set; }

            public string CouponTemplateName { get; set; }

            public int Count { get; set; }
        }
    }
}
