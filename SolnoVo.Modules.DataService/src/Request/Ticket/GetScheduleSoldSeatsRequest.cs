/*
 * Asks for the seats already sold on one schedule, identified by cinema LinkId, schedule id and
 * schedule key. The constructor chooses the API.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 获取排期已售坐位
    /// </summary>
    internal class GetScheduleSoldSeatsRequest : RequestBase
    {
        public GetScheduleSoldSeatsRequest()
        {
            // ScheduleKey must be given in its Base64 form, because the property holds whatever
            // string the caller sets. ThroughFlag is plain text, so "0" or "1" is supplied as a
            // string.
            Api = ApiName.YKSE_SOLNOVO_SEAT_GETSCHEDULESOLDSEATS;
        }

        /// <summary>
        /// 购票方影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 订场系统排期id
        /// </summary>
        [JsonProperty(PropertyName = "scheduleId")]
        public string ScheduleId { get; set; }

        /// <summary>
        /// 订场系统排期Key
        /// 需使用base64编码
        /// </summary>
        [JsonProperty(PropertyName = "scheduleKey")]
        public string ScheduleKey { get; set; }

        /// <summary>
        /// 默认0，退票标志1
        /// </summary>
        [JsonProperty(PropertyName = "throughFlag")]
        public string ThroughFlag { get; set; }
    }
}
