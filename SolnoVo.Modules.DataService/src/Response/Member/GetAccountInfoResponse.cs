/*
 * Holds a member account's personal data returned by the service: card number, mobile number,
 * name, identity card number, birthday, and the channel and date of registration. Newtonsoft.Json
 * fills each property from the key in its attribute.
 */
namespace SolnoVo.Modules.DataService.Response.Member
{
    using Newtonsoft.Json;

    /// <summary>
    /// EditMobile is the only non-string property and tells whether the mobile number may be
    /// changed; a missing key leaves it false. Birthday and RegisterDate stay raw strings, so no
    /// date parsing happens here.
    /// </summary>
    internal class GetAccountInfoResponse
    {
        /// <summary>
        /// 卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        [JsonProperty(PropertyName = "mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// 允许编辑手机号
        /// </summary>
        [JsonProperty(PropertyName = "editMobile")]
        public bool EditMobile { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        [JsonProperty(PropertyName = "userName")]
        public string UserName { get; set; }

        /// <summary>
        /// 身份证号
        /// </summary>
        [JsonProperty(PropertyName = "idCardNo")]
        public string IdCardNo { get; set; }

        /// <summary>
        /// 出生日期
        /// </summary>
        [JsonProperty(PropertyName = "birthday")]
        public string Birthday { get; set; }

        /// <summary>
        /// 注册渠道
        /// </summary>
        [JsonProperty(PropertyName = "registerChannelName")]
        public string RegisterChannelName { get; set; }

        /// <summary>
        /// 注册渠道类型
        /// </summary>
        [JsonProperty(PropertyName = "registerChannelType")]
        public string RegisterChannelType { get; set; }

        /// <summary>
        /// 注册日期
        /// </summary>
        [JsonProperty(PropertyName = "registerDate")]
        public string RegisterDate { get; set; }
    }
}
