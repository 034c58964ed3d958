/*
 * Describes one redeemable merchandise item as Newtonsoft.Json reads it from the service, with its
 * stock counters, the targets it applies to and its prices. The nested PriceInfo type is reused by
 * the redemption-record reply, so changing its shape changes both replies.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    /// <summary>
    /// 兑换商品；CountLimit 为 "N" 时不限库存
    /// </summary>
    class GetMerchandListResponse
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "countLimit")]
        public string CountLimit { get; set; }

        /// <summary>
        /// The three counters are nullable and stay null when the JSON omits them or sends null, so
        /// callers must not take a missing count as zero stock.
        /// </summary>
        [JsonProperty(PropertyName = "totalCount")]
        public int? TotalCount { get; set; }

        [JsonProperty(PropertyName = "lockedCount")]
        public int? LockedCount { get; set; }

        [JsonProperty(PropertyName = "soldCount")]
        public int? SoldCount { get; set; }

        [JsonProperty(PropertyName = "targets")]
        public List<Target> Targets { get; set; }

        /// <summary>
        /// A list, so one item may carry several prices, each labelled by PriceType and
        /// PriceTypeName.
        /// </summary>
        [JsonProperty(PropertyName = "prices")]
        public List<PriceInfo> Prices { get; set; }

        /// <summary>
        /// Names what the item can be redeemed against; TargetType and MerchandiseType stay as the
        /// service's raw strings.
        /// </summary>
        public class Target
        {
            [JsonProperty(PropertyName = "targetId")]
            public string TargetId { get; set; }

            [JsonProperty(PropertyName = "targetName")]
            public string TargetName { get; set; }

            [JsonProperty(PropertyName = "targetType")]
            public string TargetType { get; set; }

            [JsonProperty(PropertyName = "merchandiseType")]
            public string MerchandiseType { get; set; }
        }

        public class PriceInfo
        {
            [JsonProperty(PropertyName = "priceType")]
            public string PriceType { get; set; }

            [JsonProperty(PropertyName = "priceTypeName")]
            public string PriceTypeName { get; set; }

            [JsonProperty(PropertyName = "price")]
            public int Price { get; set; }
        }
    }
}
