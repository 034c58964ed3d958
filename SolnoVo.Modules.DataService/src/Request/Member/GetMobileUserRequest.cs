/*
 * Looks up a user by mobile number within a tenant and cinema; the constructor binds the instance
 * to its API name, and the three strings are serialised under the keys their attributes give.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    public class GetMobileUserRequest : RequestBase
    {
        public GetMobileUserRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_CARD_GETMOBILEUSER;
        }

        /// <summary>
        /// 租户编号
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        [JsonProperty(PropertyName = "mobile")]
        public string Mobile { get; set; }

    }
}
