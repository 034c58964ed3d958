/*
 * Holds the no-card settings read from the service: one boolean permit flag and a string setting
 * for each card operation, from loss cancellation and activation through recharges and refunds to
 * score sending. Every setting but NocardPermit is kept as the raw JSON string, so callers
 * interpret the values themselves.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    class NoCardConfigResponse
    {
        /// <summary>
        /// The only typed flag; a missing field leaves it false, the default for bool.
        /// </summary>
        [JsonProperty(PropertyName = "nocardPermit")]
        public bool NocardPermit { get; set; }

        /// <summary>
        /// This and each following string stays null when the service omits the field.
        /// </summary>
        [JsonProperty(PropertyName = "cancelLoss")]
        public string CancelLoss { get; set; }

        [JsonProperty(PropertyName = "activate")]
        public string Activate { get; set; }

        [JsonProperty(PropertyName = "cardCombine")]
        public string CardCombine { get; set; }

        [JsonProperty(PropertyName = "changeCard")]
        public string ChangeCard { get; set; }

        [JsonProperty(PropertyName = "consume")]
        public string Consume { get; set; }

        [JsonProperty(PropertyName = "freeze")]
        public string Freeze { get; set; }

        [JsonProperty(PropertyName = "modifyCardRule")]
        public string ModifyCardRule { get; set; }

        [JsonProperty(PropertyName = "modifyData")]
        public string ModifyData { get; set; }

        [JsonProperty(PropertyName = "modifyPassword")]
        public string ModifyPassword { get; set; }

        [JsonProperty(PropertyName = "openCard")]
        public string OpenCard { get; set; }

        [JsonProperty(PropertyName = "recharge")]
        public string Recharge { get; set; }

        [JsonProperty(PropertyName = "rechargeNegative")]
        public string RechargeNegative { get; set; }

        [JsonProperty(PropertyName = "returnCard")]
        public string ReturnCard { get; set; }

        [JsonProperty(PropertyName = "returnMoney")]
        public string ReturnMoney { get; set; }

        [JsonProperty(PropertyName = "sendScore")]
        public string SendScore { get; set; }
    }
}
