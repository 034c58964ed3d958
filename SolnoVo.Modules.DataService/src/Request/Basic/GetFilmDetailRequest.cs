/*
 * Carries only a film code and has no cinemaLinkId property, so the form keeps the common
 * ApiParameter value.
 */
using Newtonsoft.Json;
using SolnoVo.Modules.DataService.Parameter;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    class GetFilmDetailRequest : RequestBase
    {
        public GetFilmDetailRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_BASEDATA_GETFILMDETAIL;
        }

        [JsonProperty(PropertyName = "filmCode")]
        public string FilmCode { get; set; }
    }
}
