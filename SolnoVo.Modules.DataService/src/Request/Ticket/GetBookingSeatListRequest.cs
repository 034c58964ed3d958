/*
 * Queries booking seat data by a linked identifier. The constructor sets the inherited Api to
 * ApiName.YKSE_SOLNOVO_SEAT_GETBOOKINGSEATS, and callers set the cinema, identifier type and
 * identifier.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 根据关联id查询订单座位信息(2.2)
    /// </summary>
    class GetBookingSeatListRequest : RequestBase
    {
        /// <summary>
        /// The C# name IdentifierType differs from its JSON key identifyType; that key matches
        /// BookingSeatsRequest.IdentifyType.
        /// </summary>
        public GetBookingSeatListRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_SEAT_GETBOOKINGSEATS;
        }

        /// <summary>
        /// 影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { set; get; }

        /// <summary>
        /// 关联Id类型
        /// </summary>
        [JsonProperty(PropertyName = "identifyType")]
        public string IdentifierType { set; get; }

        /// <summary>
        /// 关联Id
        /// </summary>
        [JsonProperty(PropertyName = "identifier")]
        public string Identifier { set; get; }
    }
}
