/*
 * Queries print settings; a set CinemaLinkId overrides the common cinemaLinkId form value.
 */
using Newtonsoft.Json;
using SolnoVo.Modules.DataService.Parameter;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    class QueryPrintSetRequest : RequestBase
    {
        public QueryPrintSetRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_LARKPORTAL_QUERYPRINTSET;
        }

        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
    }
}
