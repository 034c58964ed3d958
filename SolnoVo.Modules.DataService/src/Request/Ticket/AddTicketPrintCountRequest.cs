/*
 * Reports printed tickets. The constructor sets the inherited Api to
 * ApiName.YKSE_SOLNOVO_TICKET_ADDTICKETPRINTCOUNT, and the caller supplies the cinema, an external
 * print id, the operator and the ticket numbers.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 记录影票打印次数
    /// </summary>
    class AddTicketPrintCountRequest : RequestBase
    {
        /// <summary>
        /// TicketNos is serialized as a JSON array, so one request can cover several tickets under
        /// a single OutPrintId.
        /// </summary>
        public AddTicketPrintCountRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_TICKET_ADDTICKETPRINTCOUNT;
        }

        /// <summary>
        /// 影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { set; get; }


        /// <summary>
        /// 外部打印Id
        /// </summary>
        [JsonProperty(PropertyName = "outPrintId")]
        public string OutPrintId { get; set; }

        /// <summary>
        /// 操作员Id
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { set; get; }

        /// <summary>
        /// 影票Id
        /// </summary>
        [JsonProperty(PropertyName = "ticketNos")]
        public List<string> TicketNos { set; get; }
    }
}
