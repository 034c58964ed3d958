/*
 * One subsidy entry read from a reply; Used is read as text, not as a bool.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Basic
{
    class GetSubsidyPartyListResponse
    {
        [JsonProperty(PropertyName = "used")]
        public string Used { get; set; }

        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "subsidyName")]
        public string SubsidyName { get; set; }
    }
}
