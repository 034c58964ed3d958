/*
 * One member account as read from the service, mapped from snake_case JSON names to C# properties,
 * with contact, identity, registration and points details.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    class QueryMemberAccountResponse
    {
        [JsonProperty(PropertyName = "account_id")]
        public string AccountId { get; set; }

        [JsonProperty(PropertyName = "mobile")]
        public string Mobile { get; set; }

        [JsonProperty(PropertyName = "id_no")]
        public string IdNo { get; set; }

        /// <summary>
        /// Points are a long; an omitted field reads as 0.
        /// </summary>
        [JsonProperty(PropertyName = "point_amount")]
        public long PointAmount { get; set; }

        [JsonProperty(PropertyName = "birthday")]
        public string Birthday { get; set; }

        [JsonProperty(PropertyName = "register_cinema")]
        public string RegisterCinema { get; set; }

        [JsonProperty(PropertyName = "register_channel")]
        public string RegisterChannel { get; set; }

        [JsonProperty(PropertyName = "real_name")]
        public string RealName { get; set; }

        /// <summary>
        /// ExtStatus is kept as a bare int with no meaning given here.
        /// </summary>
        [JsonProperty(PropertyName = "ext_status")]
        public int ExtStatus { get; set; }
    }
}
