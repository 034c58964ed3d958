/*
 * Carries a single card number, bound from the JSON key cardNo into the property CoveredCardNo.
 */
using SolnoVo.Modules.DataService.Common;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    public class AgainRelateCardResponse
    {
        /// <summary>
        /// 替补卡对应的卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CoveredCardNo { get; set; }
    }
}
