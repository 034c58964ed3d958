/*
 * Lists the merchandise that matched an order, per seat code and per item code, with each
 * merchandise's maximum use count. Each Merchandise carries its price entries, and DisplayName
 * turns them into one text.
 */
using System.Collections.Generic;
using System.Linq;
using SolnoVo.Infrastructure.Helper;


namespace SolnoVo.Contract.Models.Pay
{
    public class MerchandiseInfoModel
    {

        public List<IstoreTicketHitInfo> TicketRelHitInfoList { get; set; }

        public List<IstoreGoodsHitInfo> ItemRelHitInfoList { get; set; }

        public List<MerchandiseMaxUseCount> BaseMerchandiseList { get; set; }

        public class IstoreTicketHitInfo
        {
            public string SeatCode { get; set; }
            public List<Merchandise> BaseMerchandise { get; set; }
        }

        public class IstoreGoodsHitInfo
        {
            public string ItemCode { get; set; }
            public List<Merchandise> BaseMerchandise { get; set; }
        }

        public class Merchandise
        {
            public string MerchandiseId { get; set; }

            public string MerchandiseName { get; set; }

            /// <summary>
            /// 影券订座 排序后的名称
            /// </summary>
            public string DisplayName
            {
                // Sorts the price entries by MerchandisePriceType in descending enum order and
                // joins the parts with "+". CARD prices use the current culture's two-decimal
                // currency format. Any other type gets the label 积分 (points) passed through
                // ToResourceString, followed by the raw price. For example, a CARD entry of 30 and
                // another entry of 200 give the currency form of 30.00 and the label followed by
                // 200, in enum order.
                get
                {
                    if (IstorePriceInfoList != null)
                    {
                        return string.Join("+",
                            IstorePriceInfoList.OrderByDescending(x => x.MerchandisePriceType).Select(x =>
                            {
                                if (x.MerchandisePriceType == MerchandisePriceType.CARD)
                                {
                                    return x.Price.ToString("C2");
                                }

                                return "积分".ToResourceString() + x.Price;
                            }));
                    }

                    // A null list yields an empty string. An empty list does too, since joining no
                    // parts gives an empty string.
                    return "";
                }
            }

            public List<IstorePriceInfo> IstorePriceInfoList { get; set; }

            public class IstorePriceInfo
            {
                public MerchandisePriceType MerchandisePriceType { get; set; }
  
                public decimal Price { get; set; }
            }
        }

        public class MerchandiseMaxUseCount
        {
            public string MerchandiseId { get; set; }

            public int MerchandiseMaxCount { get; set; }
        }
    }
}
