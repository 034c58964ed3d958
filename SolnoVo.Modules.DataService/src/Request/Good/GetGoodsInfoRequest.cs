/*
 * Request body for looking up goods. Besides the lease, cinema and workstation ids, it carries
 * four search keys: item name, item code, bar code and fast code. All fields are strings, so any
 * key the caller leaves unset stays null in the instance.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Good
{
    /// <summary>
    /// 获取商品信息
    /// </summary>
    class GetGoodsInfoRequest : RequestBase
    {
        /// <summary>
        /// The endpoint is fixed at construction; the caller fills whichever search keys apply.
        /// </summary>
        public GetGoodsInfoRequest()
        {
            Api = ApiName.YKSE_LANTATO_TICKETDS_GOODS_GETGOODSINFO;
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

        /// <summary>
        /// 商品名称
        /// </summary>
        [JsonProperty(PropertyName = "itemName")]
        public string ItemName { get; set; }
        /// <summary>
        /// 商品编号
        /// </summary>
        [JsonProperty(PropertyName = "itemCode")]
        public string ItemCode { get; set; }

        /// <summary>
        /// Bar code search key, serialized as barCode.
        /// </summary>
        [JsonProperty(PropertyName = "barCode")]
        public string BarCode { get; set; }

        /// <summary>
        /// Fast code search key, serialized as fastCode.
        /// </summary>
        [JsonProperty(PropertyName = "fastCode")]
        public string FastCode { get; set; }
    }
}
