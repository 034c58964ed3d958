/*
 * Paged merchandise search by code, name fragment, price range and target types. The constructor
 * sets the gateway method.
 */
using Newtonsoft.Json;
using SolnoVo.Modules.DataService.Parameter;

namespace SolnoVo.Modules.DataService.Request.Member
{
    class GetMerchandiseListRequest : RequestBase
    {
        public GetMerchandiseListRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_ISTOR_GETMERCHANDISELIST;
        }

        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// PageNo and PageSize are ints and never null, so they are always sent, as "1" and "20"
        /// for example.
        /// </summary>
        [JsonProperty(PropertyName = "pageNo")]
        public int PageNo { get; set; }

        [JsonProperty(PropertyName = "pageSize")]
        public int PageSize { get; set; }

        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        [JsonProperty(PropertyName = "nameLike")]
        public string NameLike { get; set; }

        /// <summary>
        /// Nullable price bounds are dropped from the form when null, so an open range simply omits
        /// them.
        /// </summary>
        [JsonProperty(PropertyName = "priceFrom")]
        public int? PriceFrom { get; set; }

        [JsonProperty(PropertyName = "priceTo")]
        public int? PriceTo { get; set; }

        [JsonProperty(PropertyName = "merchandiseTargetTypes")]
        public string MerchandiseTargetTypes { get; set; }
    }
}
