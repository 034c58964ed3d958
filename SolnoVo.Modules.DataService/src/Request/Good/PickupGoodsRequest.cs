/*
 * Request body for marking goods as picked up. It carries cinemaLinkId, outId and orderId for the
 * order, plus the operator and workstation ids. The workstation key is spelled workstationId with
 * a lower-case s.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Good
{
    class PickupGoodsRequest : RequestBase
    {
        public PickupGoodsRequest()
        {
            // The endpoint is fixed at construction, so the caller only fills the five string ids.
            Api = ApiName.YKSE_SOLNOVO_ORDER_PICKUPGOODS;
        }

        /// <summary>
        /// 影院ID
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 外部ID 
        /// </summary>
        [JsonProperty(PropertyName = "outId")]
        public string OutId { get; set; }

        /// <summary>
        /// 订单ID 
        /// </summary>
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }
        /// <summary>
        /// 工作站ID
        /// </summary>
        [JsonProperty(PropertyName = "workstationId")]
        public string WorkstationId { get; set; }
    }
}
