/*
 * Queries the card authorization set for one cinema, sending only CinemaLinkId.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.More
{
    internal class QueryAuthCardSetRequest:RequestBase
    {
        public QueryAuthCardSetRequest()
        {
            // Unlike most of these requests, the endpoint constant comes from the TAOBAO_SOLNOVO
            // group.
            this.Api = ApiName.TAOBAO_SOLNOVO_LARKPORTAL_QUERYAUTHCARDSET;
        }


        //影院编号
        [JsonProperty("cinemaLinkId")]
        public string CinemaLinkId { get; set; }
    }
}
