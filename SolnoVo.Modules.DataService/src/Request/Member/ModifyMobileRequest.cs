/*
 * Changes the mobile number on a member record, identified by account id and category code. The
 * request sends the old and the new number together with the operating user. Verification is a
 * bool, so it stays false, meaning no check, unless the caller sets it. The class is internal
 * because it has no access modifier.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 修改手机号
    /// </summary>
    class ModifyMobileRequest : RequestBase
    {
        /// <summary>
        /// 修改手机号
        /// </summary>
        public ModifyMobileRequest()
        {
            // Binds the request to the modify-mobile ApiName constant.
            Api = SolnoVo.Modules.DataService.Parameter.ApiName.YKSE_SOLNOVO_CARD_MODIFYMOBILE;
        }

        /// <summary>
        /// 当前操作用户
        /// </summary>
        [JsonProperty(PropertyName = "operUser")]
        public string OperUser { get; set; }
        /// <summary>
        /// 会员类型编码
        /// </summary>
        [JsonProperty(PropertyName = "categoryCode")]
        public string CategoryCode { get; set; }
        /// <summary>
        /// 会员档中的会员ID
        /// </summary>
        [JsonProperty(PropertyName = "accountId")]
        public string AccountId { get; set; }
        /// <summary>
        /// 当前手机号
        /// </summary>
        [JsonProperty(PropertyName = "oldMobile")]
        public string OldMobile { get; set; }
        /// <summary>
        /// 新手机号
        /// </summary>
        [JsonProperty(PropertyName = "newMobile")]
        public string NewMobile { get; set; }
        /// <summary>
        /// 是否需要校验:true=校验,false=不校
        /// </summary>
        [JsonProperty(PropertyName = "verification")]
        public bool Verification { get; set; }

    }
}
