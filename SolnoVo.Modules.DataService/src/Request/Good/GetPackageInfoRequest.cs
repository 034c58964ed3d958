/*
 * Request body for the details of one package item, named by item code within a POS scope of
 * lease, cinema and workstation ids.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Good
{
    /// <summary>
    /// 获取通兑劵信息
    /// </summary>
    class GetPackageInfoRequest : RequestBase
    {
        /// <summary>
        /// The endpoint is fixed at construction. ItemCode is the one field not shared with the
        /// other goods catalogue requests.
        /// </summary>
        public GetPackageInfoRequest()
        {
            Api = ApiName.YKSE_LANTATO_TICKETDS_GOODS_GETPACKAGEINFO;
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
        /// 商品编号
        /// </summary>
        [JsonProperty(PropertyName = "itemCode")]
        public string ItemCode { get; set; }
    }
}
