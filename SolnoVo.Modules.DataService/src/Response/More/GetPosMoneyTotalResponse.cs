/*
 * Holds a single decimal total read from the JSON key pullAmount.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.More
{
    class GetPosMoneyTotalResponse
    {
        /// <summary>
        /// 总交班钱数
        /// </summary>
        [JsonProperty(PropertyName = "pullAmount")]
        public decimal PullAmount { get; set; }
    }

}
