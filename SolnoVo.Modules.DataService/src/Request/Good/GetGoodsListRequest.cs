/*
 * Request body for listing the goods of one category at a POS. It is identified by lease, cinema
 * and workstation ids, plus CategoryId sent as categoryId.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Good
{
    /// <summary>
    /// 获取商品列表
    /// </summary>
    class GetGoodsListRequest : RequestBase
    {
        public GetGoodsListRequest()
        {
            // Fixed in the constructor, so each instance asks for the goods list no matter which
            // category id is set.
            Api = ApiName.YKSE_LANTATO_TICKETDS_GOODS_GETGOODSLIST;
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
        /// 工作站Id 
        /// </summary>
        [JsonProperty(PropertyName = "workStationId")]
        public string WorkStationId { get; set; }
        /// <summary>
        /// 类目Id 
        /// </summary>
        [JsonProperty(PropertyName = "categoryId")]
        public string CategoryId { get; set; }
    }
}
