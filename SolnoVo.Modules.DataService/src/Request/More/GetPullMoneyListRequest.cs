/*
 * Fetches the withdrawal list for one login account; LoginId is its only field and is sent as
 * "loginId".
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.More
{
    internal class GetPullMoneyListRequest:RequestBase
    {
        public GetPullMoneyListRequest()
        {
            // Same shape as GetPosMoneyTotalRequest; only this Api constant differs.
            this.Api = ApiName.YKSE_SOLNOVO_FINANCE_GETPULLMONEYLIST;
        }

        /// <summary>
        /// 登录账号Id
        /// </summary>
        [JsonProperty(PropertyName = "loginId")]
        public string LoginId { get; set; }
    }
}
