using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    /// <summary>
    /// Reply to submitting a membership-fee order: the card-change order reply plus the date the fee takes effect.
    /// </summary>
    class SubmitMembershipFeeOrderResponse : SubmitCardChangeOrderResponse
    {
        [JsonProperty(PropertyName = "effectiveDate")]
        public string EffectiveDate { get; set; }
    }
}
