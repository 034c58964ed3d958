namespace SolnoVo.Modules.DataService.Response.Member
{
    using Newtonsoft.Json;

    /// <summary>
    /// 绑定会员卡响应实体
    /// </summary>
    public class BindCardResponse
    {
        /// <summary>
        /// 账户Id
        /// </summary>
        [JsonProperty("accountId")]
        public string AccountId { get; set; }
    }
}
