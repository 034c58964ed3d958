/*
 * Sends a card authentication request for a cinema. Two property names differ from their keys:
 * CardChip goes out as cardNo, and AccountId goes out as loginId. OpType is a free string with no
 * enum behind it in this class.
 */
using SolnoVo.Modules.DataService.Parameter;
using SolnoVo.Modules.DataService.Common;
using Newtonsoft.Json;
namespace SolnoVo.Modules.DataService.Request.More
{
    /// <summary>
    /// 卡认证
    /// </summary>
    class BindingCardAuthRequest : RequestBase
    {
        /// <summary>
        /// Sets only the Api, so all four payload strings stay null until assigned.
        /// </summary>
        public BindingCardAuthRequest()
        {
            // Uses the ACL card-auth ApiName constant.
            Api = SolnoVo.Modules.DataService.Parameter.ApiName.YKSE_SOLNOVO_ACL_CARDAUTH;
        }

        /// <summary>
        /// 影城ID
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardChip { get; set; }
        /// <summary>
        /// 会员信息云ID
        /// </summary>
        [JsonProperty(PropertyName = "loginId")]
        public string AccountId { get; set; }
        /// <summary>
        /// 操作类型
        /// </summary>
        [JsonProperty(PropertyName = "opType")]
        public string OpType { get; set; }

    }
}
