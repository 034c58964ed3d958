/*
 * Sends a chip code for a card, with the cinema code, card number, media type, an access token and
 * the operator account. The operator account is held by the Account property but keyed "operator"
 * in JSON.
 */
using System;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal and only code in this assembly
    /// can create it. It also carries no tenant code, unlike the other card requests here.
    /// </summary>
    class ResetChipCodeRequest : RequestBase
    {
        public ResetChipCodeRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_CARD_RESETCHIPCODE;
        }

        /// <summary>
        /// 影院编号
        /// </summary> 
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public String CinemaLinkId { get; set; }

        /// <summary>
        /// 操作员账户
        /// </summary>
        [JsonProperty(PropertyName = "operator")]
        public String Account { get; set; }


        /// <summary>
        /// 会员卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public String CardNo { get; set; }


        /// <summary>
        /// 芯片号
        /// </summary>
        [JsonProperty(PropertyName = "chipCode")]
        public String ChipCode { get; set; }


        /// <summary>
        /// 介质类型
        /// </summary>
        [JsonProperty(PropertyName = "mediaType")]
        public String MediaType { get; set; }


        /// <summary>
        /// 访问令牌
        /// </summary>
        [JsonProperty(PropertyName = "accessTokener")]
        public String AccessTokener { get; set; }
    }

}
