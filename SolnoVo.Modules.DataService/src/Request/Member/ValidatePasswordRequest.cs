/*
 * Requests a card access token by checking the payment password. The card is described by CardNo,
 * plus ChipCode and MediaType for physical card data, and Operator records who acted. Every field
 * is a string sent under its attribute key.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 获取卡令牌（验证支付密码）请求体
    /// </summary>
    public class ValidatePasswordRequest:RequestBase
    {
        /// <summary>
        /// Targets ApiName.YKSE_SOLNOVO_CARD_GETCARDACCESSTOKEN, so although the class is named for
        /// password validation, the endpoint it calls is the card access token one.
        /// </summary>
        public ValidatePasswordRequest()
        {
            this.Api = ApiName.YKSE_SOLNOVO_CARD_GETCARDACCESSTOKEN;
        }

        /// <summary>
        /// 顶权码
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
        /// 芯片卡号(实体卡信息)
        /// </summary>
        [JsonProperty(PropertyName = "chipCode")]
        public string ChipCode { get; set; }

        /// <summary>
        /// 介质类型
        /// </summary>
        [JsonProperty(PropertyName = "mediaType")]
        public string MediaType { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        [JsonProperty(PropertyName = "operator")]
        public string Operator { get; set; }
    }
}
