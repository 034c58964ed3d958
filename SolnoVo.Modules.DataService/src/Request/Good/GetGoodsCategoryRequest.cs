/*
 * Request body for the goods categories of one POS: lease code, cinema id and workstation id. The
 * workstation id is serialized under the key workStationId, with a capital S.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Good
{
    /// <summary>
    /// 获取商品目录
    /// </summary>
    class GetGoodsCategoryRequest : RequestBase
    {
        public GetGoodsCategoryRequest()
        {
            // The endpoint is fixed at construction. The other goods catalogue lookups in this
            // namespace repeat the same three ids.
            Api = ApiName.YKSE_LANTATO_TICKETDS_GOODS_GETGOODSCATEGORY;
        }
        /// <summary>
        /// 租户编号
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }
        /// <summary>
        /// POS 编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 工作站ID
        /// </summary>
        [JsonProperty(PropertyName = "workStationId")]
        public string WorkStationId { get; set; }
    }
}
