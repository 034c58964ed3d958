/*
 * Holds a JSON reply that lists, for each seat and each goods item, the merchandise entries that
 * apply and their price under each payment-type code, plus a maximum use count per merchandise.
 * Seat and item rows carry Merchandise entries whose MerchandiseId matches the key in
 * BaseMerchandiseList, so a caller can pair a price list with its limit.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.Pay
{
    /// <summary>
    /// Internal to the assembly. The three lists stay null when their keys are absent, so callers
    /// check them before lookups.
    /// </summary>
    class QueryMerchandiseInfoResponse
    {
        /// <summary>
        /// 座位号及相关券类
        /// </summary>
        [JsonProperty(PropertyName = "ticketRelHitInfoList")]
        public List<IstoreTicketHitInfo> TicketRelHitInfoList { get; set; }

        /// <summary>
        /// 商品及相关券类
        /// </summary>
        [JsonProperty(PropertyName = "itemRelHitInfoList")]
        public List<IstoreGoodsHitInfo> ItemRelHitInfoList { get; set; }

        /// <summary>
        /// 券对应最大点击次数
        /// </summary>
        [JsonProperty(PropertyName = "baseMerchandiseList")]
        public List<MerchandiseMaxUseCount> BaseMerchandiseList { get; set; }

        /// <summary>
        /// Rows are keyed by SeatCode, and one seat can list several Merchandise entries.
        /// </summary>
        public class IstoreTicketHitInfo
        {
            /// <summary>
            /// 座位编码
            /// </summary>
            [JsonProperty(PropertyName = "seatCode")]
            public string SeatCode { get; set; }

            /// <summary>
            /// 券类关联信息
            /// </summary>
            [JsonProperty(PropertyName = "baseMerchandise")]
            public List<Merchandise> BaseMerchandise { get; set; }
        }

        /// <summary>
        /// Same shape as IstoreTicketHitInfo, but keyed by ItemCode instead of SeatCode.
        /// </summary>
        public class IstoreGoodsHitInfo
        {
            /// <summary>
            /// 商品编码
            /// </summary>
            [JsonProperty(PropertyName = "itemCode")]
            public string ItemCode { get; set; }

            /// <summary>
            /// 券类关联信息
            /// </summary>
            [JsonProperty(PropertyName = "baseMerchandise")]
            public List<Merchandise> BaseMerchandise { get; set; }
        }

        /// <summary>
        /// Shared by seat and goods rows. IstorePriceInfoList is null when its key is absent.
        /// </summary>
        public class Merchandise
        {
            /// <summary>
            /// 券类编码
            /// </summary>
            [JsonProperty(PropertyName = "merchandiseId")]
            public string MerchandiseId { get; set; }

            /// <summary>
            /// 券类名称
            /// </summary>
            [JsonProperty(PropertyName = "merchandiseName")]
            public string MerchandiseName { get; set; }

            /// <summary>
            /// 券类不同优惠方式不同价格列表信息
            /// </summary>
            [JsonProperty(PropertyName = "istorePriceInfoList")]
            public List<IstorePriceInfo> IstorePriceInfoList { get; set; }

            /// <summary>
            /// Each entry pairs a payment-type code with a price. MerchandisePriceType is a string,
            /// so codes such as 505 must be compared as text. Price reads as 0 if its key is
            /// missing.
            /// </summary>
            public class IstorePriceInfo
            {
                /// <summary>
                /// 券类优惠方式  10: 现金
                /// 20: 优惠卷 30: POS现金账户
                /// 501: 微信
                /// 502: 支付宝
                /// 503: 银联
                /// 505: POS卡账户
                /// 507: POS卡账户(兑换码)
                /// 50660: 度小满
                /// </summary>
                [JsonProperty(PropertyName = "merchandisePriceType")]
                public string MerchandisePriceType { get; set; }

                /// <summary>
                /// 券类价格
                /// </summary>
                [JsonProperty(PropertyName = "price")]
                public decimal Price { get; set; }
            }
        }

        /// <summary>
        /// The nullable int lets both a JSON null and a missing key deserialize as null, which the
        /// summary treats as unlimited. A value of -1 must be tested separately, since it arrives
        /// as an ordinary number.
        /// </summary>
        public class MerchandiseMaxUseCount
        {
            /// <summary>
            /// 券类编码
            /// </summary>
            [JsonProperty(PropertyName = "merchandiseId")]
            public string MerchandiseId { get; set; }

            /// <summary>
            /// 券类使用次数 null或-1 则表示无限使用的
            /// </summary>
            [JsonProperty(PropertyName = "merchandiseMaxCount")]
            public int? MerchandiseMaxCount { get; set; }
        }
    }
}
