/*
 * Checks one ticket by its unique ticket number and check-in code, for a cinema and operator. The
 * constructor sets the verify API.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 票验证
    /// </summary>
    internal class VerifyTicketRequest : RequestBase
    {
        public VerifyTicketRequest()
        {
            // TicketNo and InfoCode are strings with no defaults, so both start null and the
            // caller fills each before the request is serialized.
            Api = ApiName.YKSE_SOLNOVO_TICKET_VERIFYTICKET;
        }
        /// <summary>
        /// 购票方影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 票唯一码
        /// </summary>
        [JsonProperty(PropertyName = "ticketNo")]
        public string TicketNo { get; set; }

        /// <summary>
        /// 检票码
        /// </summary>
        [JsonProperty(PropertyName = "infoCode")]
        public string InfoCode { get; set; }

        /// <summary>
        /// 操作人id
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }
    }
}
