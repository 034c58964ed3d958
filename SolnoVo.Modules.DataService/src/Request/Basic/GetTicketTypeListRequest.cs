/*
 * Request body for the ticket type list. Unlike the other basic lookups, it sends a lease code
 * besides the cinema id, under leaseCode and cinemaLinkId.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    /// <summary>
    /// 获取影票类型请求
    /// </summary>
    class GetTicketTypeListRequest : RequestBase
    {
        public GetTicketTypeListRequest()
        {
            // The endpoint is bound at construction, before any initializer assigns the two ids.
            Api = ApiName.YKSE_SOLNOVO_BASEDATA_GETTICKETTYPELIST;
        }

        /// <summary>
        /// 影院ID
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 租户编号
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }
    }
}
