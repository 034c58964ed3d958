/*
 * Holds a mobile user's number, name, certificate number and birthday, which Newtonsoft.Json reads
 * from the keys in each attribute.
 */
namespace SolnoVo.Modules.DataService.Response.Member
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// Birthday is a nullable DateTime, so Newtonsoft.Json parses the date text, and a missing or
    /// null value stays null.
    /// </summary>
    public class GetMobileUserResponse
    {
        /// <summary>
        /// 手机号
        /// </summary>
        [JsonProperty(PropertyName = "mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        [JsonProperty(PropertyName = "userName")]
        public string UserName { get; set; }

        /// <summary>
        /// 证件号
        /// </summary>
        [JsonProperty(PropertyName = "certificateNo")]
        public string CertificateNo { get; set; }

        /// <summary>
        /// 出生日期
        /// </summary>
        [JsonProperty(PropertyName = "birthday")]
        public DateTime? Birthday { get; set; }
    }
}
