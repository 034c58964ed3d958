/*
 * Holds one film dimension code with its description, which Newtonsoft.Json fills from the JSON
 * keys named in each attribute; a missing key leaves null.
 */
namespace SolnoVo.Modules.DataService.Response.Basic
{
    using Newtonsoft.Json;

    internal class GetFilmDimensionalListResponse
    {
        /// <summary>
        /// 影片类型编码
        /// </summary>
        [JsonProperty(PropertyName = "filmDimensionalCode")]
        public string FilmDimensionalCode { get; set; }

        /// <summary>
        /// 影片类型编码描述
        /// </summary>
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }
    }
}
