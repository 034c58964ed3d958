/*
 * Changes a card's password by sending the old and new passwords together with the card number,
 * chip code, media type, tenant and cinema codes, and the operator's account. The constructor
 * fixes the API name and leaves every field for the caller to fill.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// Old and new passwords are plain strings on the object and go into the JSON exactly as they
    /// are set; nothing here checks that they differ or are non-empty.
    /// </summary>
    public class ModifyCardPasswordRequest : RequestBase
    {
        public ModifyCardPasswordRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_CARD_MODIFYCARDPASSWORD;
        }

        /// <summary>
        /// 租户编号
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }

        /// <summary>
        /// 芯片号
        /// </summary>
        [JsonProperty(PropertyName = "chipCode")]
        public string ChipCode { get; set; }

        /// <summary>
        /// 介质类型:用于自动匹配卡介质类型的卡号
        /// </summary>
        [JsonProperty(PropertyName = "mediaType")]
        public string MediaType { get; set; }

        /// <summary>
        /// 老密码
        /// </summary>
        [JsonProperty(PropertyName = "oldPassword")]
        public string OldPassword { get; set; }

        /// <summary>
        /// 新密码
        /// </summary>
        [JsonProperty(PropertyName = "newPassword")]
        public string NewPassword { get; set; }

        /// <summary>
        /// 操作员账户
        /// </summary>
        [JsonProperty(PropertyName = "operator")]
        public String Operator { get; set; }
    }
}
