/*
 * Film details as read from JSON. Both GetSchedulesResponse and GetScheduleInfoResponse embed this
 * type as their film, so a field added here is read in both.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// Duration is whole minutes as an int, so a 120-minute film starting at 19:00 ends at 21:00
    /// via AddMinutes(120). Dimensional holds a code string and Size a separate descriptive string,
    /// and both stay text rather than enums.
    /// </summary>
    class FilmResponse
    {
        /// <summary>
        /// 电影名称
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 影片简称
        /// </summary>
        [JsonProperty(PropertyName = "shortName")]
        public string ShortName { get; set; }

        /// <summary>
        /// 影片代码
        /// </summary>
        [JsonProperty(PropertyName = "filmCode")]
        public string FilmCode { get; set; }

        /// <summary>
        /// 影片语种
        /// </summary>
        [JsonProperty(PropertyName = "language")]
        public string Language { get; set; }

        /// <summary>
        /// 影片时长（单位分钟）
        /// </summary>
        [JsonProperty(PropertyName = "duration")]
        public int Duration { get; set; }

        /// <summary>
        /// 2：3D影片，1：2D影片
        /// </summary>
        [JsonProperty(PropertyName = "dimensional")]
        public string Dimensional { get; set; }

        /// <summary>
        /// 影片维度，包括3D、2D等
        /// </summary>
        [JsonProperty(PropertyName = "size")]
        public string Size { get; set; }
    }
}
