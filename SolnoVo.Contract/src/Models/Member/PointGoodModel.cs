/*
 * Describes a goods item redeemable with points, with its contents and the prices it can be bought
 * at. Goods and price types use the string constants declared here, and each price is normalized
 * when it is built.
 */
using System;
using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Member
{
    public class PointGoodModel
    {
        public const string GOOD_TYPE_COUPON = "COUPON";
        public const string GOOD_TYPE_GOODS = "GOODS";
        public const string GOOD_TYPE_TICKET = "TICKET";

        public const string PRICE_TYPE_POINT = "POINT";
        public const string PRICE_TYPE_CARD = "CARD";

        public string GoodCode { get; set; }
        public string GoodName { get; set; }
        public string Description { get; set; }
        public int? StockQuantity { get; set; }
        public List<GoodsInfo> GoodsNode { get; set; }
        public List<PriceInfo> PricesNode { get; set; }

        public class GoodsInfo
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public string Type { get; set; }
            public string MerchandiseType { get; set; }
        }
        public class PriceInfo
        {
            public PriceInfo(string type, string typeName, int price)
            {
                this.Type = type;
                this.TypeName = typeName;
                // Point prices are kept as given and every other type is divided by 100, e.g. CARD
                // with 1250 gives 12.50 while POINT with 1250 gives 1250; the type comparison is
                // exact and case-sensitive.
                if (type == PRICE_TYPE_POINT)
                    this.Price = price;
                else
                    this.Price = (decimal)price / 100;

            }
            public string Type { get; set; }
            public decimal Price { get; set; }
            public string TypeName { get; set; }
        }
    }
}
