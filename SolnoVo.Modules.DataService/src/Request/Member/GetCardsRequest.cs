/*
 * Holds the filters for a member-card lookup: tenant and cinema codes, then card number, chip
 * code, media type, mobile, user name and ID number. All of them are strings mapped to JSON keys.
 */
using Newtonsoft.Json;
using SolnoVo.Modules.DataService.Parameter;

namespace SolnoVo.Modules.DataService.Request.Member
{
    public class GetCardsRequest : RequestBase
    {
        public GetCardsRequest()
        {
            // The API name is fixed at construction; the filters are all left null until the
            // caller sets them.
            Api = ApiName.YKSE_SOLNOVO_CARD_GETCARDS;
        }

        /// <summary>
        /// These attributes fix the wire names, so renaming a C# property leaves the JSON
        /// unchanged, while editing a key string changes what is sent.
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }

        [JsonProperty(PropertyName = "chipCode")]
        public string ChipCode { get; set; }

        [JsonProperty(PropertyName = "mediaType")]
        public string MediaType { get; set; }

        [JsonProperty(PropertyName = "mobile")]
        public string Mobile { get; set; }

        [JsonProperty(PropertyName = "userName")]
        public string UserName { get; set; }

        [JsonProperty(PropertyName = "idNo")]
        public string IdNo { get; set; }
    }
}
