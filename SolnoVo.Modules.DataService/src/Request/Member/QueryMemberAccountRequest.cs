/*
 * Looks up member account details by account id, mobile number or ID card number for one chain.
 * Unlike most requests here, its JSON keys are snake_case: lease_code, account_id, mobile and
 * id_no. IdCardNo is sent as id_no. The class is internal.
 */
using SolnoVo.Modules.DataService.Parameter;
using SolnoVo.Modules.DataService.Common;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 查询会员帐户信息
    /// </summary>
    class QueryMemberAccountRequest : RequestBase
    {

        /// <summary>
        /// 查询会员帐户信息
        /// </summary>
        public QueryMemberAccountRequest()
       {
           // Uses the TAOBAO_-prefixed account query-by-mobile-or-ID-card constant.
           Api = SolnoVo.Modules.DataService.Parameter.ApiName.TAOBAO_SOLNOVO_ACCOUNT_QUERYBYMOBILEORIDCARD;
       }

       /// <summary>
       /// 院线标志位
       /// </summary>
        [JsonProperty(PropertyName = "lease_code")]
        public string LeaseCode { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        [JsonProperty(PropertyName = "account_id")]
        public string AccountId { get; set; }
        /// <summary>
        /// 手机号码
        /// </summary>
        [JsonProperty(PropertyName = "mobile")]
        public string Mobile { get; set; }
        /// <summary>
        /// 身份证号
        /// </summary>
        [JsonProperty(PropertyName = "id_no")]
        public string IdCardNo { get; set; }
    }
}
