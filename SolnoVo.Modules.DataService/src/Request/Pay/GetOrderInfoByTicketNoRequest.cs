/*
 * Finds an order by ticket number within a cinema, together with the operator's user id.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    /// <summary>
    /// 通过票号+扫描终端编号查询订单情况
    /// </summary>
    internal class GetOrderInfoByTicketNoRequest : RequestBase
    {
        /// <summary>
        /// Internal like the other lookups; TicketNo is sent as "ticketNo" and, like every field
        /// here, stays null if not set.
        /// </summary>
        public GetOrderInfoByTicketNoRequest()
        {
            this.Api = ApiName.YKSE_SOLNOVO_ORDER_GETORDERINFOBYTICKETNO;
        }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 票号
        /// </summary>
        [JsonProperty(PropertyName = "ticketNo")]
        public string TicketNo { get; set; }

        /// <summary>
        /// 操作人ID 
        /// </summary>
        [JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }

    }
}
