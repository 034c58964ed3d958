/*
 * Queries the card-free configuration for one chain, sending only the lease code. The Api comes
 * from the TAOBAO_-prefixed ApiName group.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 查询免卡配置
    /// </summary>
    class NoCardConfigRequest:RequestBase
    {
        /// <summary>
        /// 查询免卡配置
        /// </summary>
        public NoCardConfigRequest()
       {
           // Sets the card-free config query constant on construction.
           Api = SolnoVo.Modules.DataService.Parameter.ApiName.TAOBAO_SOLNOVO_CARD_NOCARDCONFIGQUERY;
       }

        /// <summary>
        /// 院线编码
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }
    }
}
