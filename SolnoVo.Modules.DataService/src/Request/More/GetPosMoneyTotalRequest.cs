/*
 * Queries a POS money total for one login account, sending only LoginId as "loginId".
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.More
{
    internal class GetPosMoneyTotalRequest:RequestBase
    {
        public GetPosMoneyTotalRequest()
        {
            // The endpoint is fixed at construction, so callers set just LoginId.
            this.Api = ApiName.YKSE_SOLNOVO_FINANCE_GETPOSMONEYTOTAL;
        }

        /// <summary>
        /// 登录账号Id
        /// </summary>
        [JsonProperty(PropertyName = "loginId")]
        public string LoginId { get; set; }

    }
}
