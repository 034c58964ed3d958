/*
 * Request body for the hot-selling goods list. It is scoped by the same three ids as the other
 * goods catalogue lookups: lease code, cinema id and workstation id.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Good
{
    /// <summary>
    /// 获取热销商品数据
    /// </summary>
    class GetHotSaleGoodsListRequest : RequestBase
    {
        /// <summary>
        /// The endpoint is fixed here; this request sends no list size or paging field.
        /// </summary>
        public GetHotSaleGoodsListRequest()
        {
            Api = ApiName.YKSE_LANTATO_TICKETDS_GOODS_GETHOTSALEGOODSLIST;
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
