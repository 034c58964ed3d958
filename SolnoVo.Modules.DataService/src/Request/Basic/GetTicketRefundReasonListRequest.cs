/*
 * Request body for the list of ticket refund reasons at one cinema, carrying the cinema id under
 * cinemaLinkId.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    /// <summary>
    /// 获取影票退款原因请求
    /// </summary>
    class GetTicketRefundReasonListRequest : RequestBase
    {
        public GetTicketRefundReasonListRequest()
        {
            // Chosen in the constructor, so each instance of this class names the same endpoint.
            Api = ApiName.YKSE_SOLNOVO_BASEDATA_GETTICKETREFUNDREASONLIST;
        }

        /// <summary>
        /// 影院ID
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
    }
}
