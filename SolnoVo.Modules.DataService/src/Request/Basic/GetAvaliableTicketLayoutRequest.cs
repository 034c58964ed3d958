/*
 * Requests the available ticket layouts for a cinema link and printer type; null fields are left
 * out of the form.
 */
using Newtonsoft.Json;
using SolnoVo.Modules.DataService.Parameter;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    class GetAvaliableTicketLayoutRequest : RequestBase
    {
        public GetAvaliableTicketLayoutRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_BASEDATA_GETAVALIABLETICKETLAYOUT;
        }

        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        [JsonProperty(PropertyName = "printerType")]
        public string PrinterType { get; set; }
    }
}
