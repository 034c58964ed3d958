/*
 * Holds the fields of a card-information query, which Newtonsoft.Json writes under the camel-case
 * keys named in each JsonProperty attribute; the constructor fixes which API the request goes to.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    public class GetCardInfoRequest : RequestBase
    {
        public GetCardInfoRequest()
            : base()
        {
            // Set after the base constructor runs, so every new instance targets this API without
            // callers assigning it.
            base.Api = ApiName.YKSE_SOLNOVO_CARD_GETCARDSALERULE;
        }

        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        [JsonProperty(PropertyName = "mediaType")]
        public string MediaType { get; set; }

        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }

        [JsonProperty(PropertyName = "chipCode")]
        public string ChipCode { get; set; }

    }
}
