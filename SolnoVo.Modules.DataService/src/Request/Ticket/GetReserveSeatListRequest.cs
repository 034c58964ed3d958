/*
 * Queries reserve-seat records by cinema and identifier, with the inherited Api set to
 * ApiName.YKSE_SOLNOVO_SEAT_GETRESERVESEATS.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// Unlike GetBookingSeatListRequest, no identifier type is sent here, only the identifier
    /// itself.
    /// </summary>
    class GetReserveSeatListRequest : RequestBase
    {
        public GetReserveSeatListRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_SEAT_GETRESERVESEATS;
        }

        /// <summary>
        /// 影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { set; get; }


        /// <summary>
        /// 关联Id(卡券号,订单号等)
        /// </summary>
        [JsonProperty(PropertyName = "identifier")]
        public string Identifier { set; get; }
    }
}
