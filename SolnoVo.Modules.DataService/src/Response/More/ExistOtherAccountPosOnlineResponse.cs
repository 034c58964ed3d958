/*
 * Reply with an Exist flag and the workstation names, sent as one string rather than a list.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.More
{
    class ExistOtherAccountPosOnlineResponse
    {
        [JsonProperty(PropertyName = "exist")]
        public bool Exist { get; set; }

        [JsonProperty(PropertyName = "workStationNames")]
        public string WorkStationNames { get; set; }
    }
}
