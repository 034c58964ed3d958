/*
 * Holds card details that Newtonsoft.Json reads from a card-information reply, mapping each JSON
 * key named in an attribute onto its property, even where the C# name differs from the key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.Member
{
    public class GetCardInfoResponse
    {
        public GetCardInfoResponse():base()
        {
                
        }

        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }

        [JsonProperty(PropertyName = "cardName")]
        public string CardName { get; set; }

        [JsonProperty(PropertyName = "cardType")]
        public string CardType { get; set; }

        [JsonProperty(PropertyName = "cardTypeName")]
        public string CardTypeName { get; set; }

        /// <summary>
        /// Kept as the raw string from the reply, because no date parsing happens here.
        /// </summary>
        [JsonProperty(PropertyName = "expireDate")]
        public string ExprieDate { get; set; }

        /// <summary>
        /// Filled from the cardRequire JSON array and left null when the key is absent.
        /// </summary>
        [JsonProperty(PropertyName = "cardRequire")]
        public List<string> CardReqire { get; set; }

        /// <summary>
        /// This and the other amount fields are long, and a missing key leaves them at zero.
        /// </summary>
        [JsonProperty(PropertyName = "cardCost")]
        public long CardCost { get; set; }

        [JsonProperty(PropertyName = "rechargeMin")]
        public long MinRecharge { get; set; }

        [JsonProperty(PropertyName = "cardAmount")]
        public long CardAmount { get; set; }
    }
}
