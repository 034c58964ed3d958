/*
 * Reports a card lost or lifts the loss, as chosen by LossFlag: by its comment, true reports the
 * loss and false lifts it. The request carries card number, chip code and media type within a
 * tenant and cinema, and it sends the operator account under the key "operator".
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// LossFlag is a bool, so a request built without setting it sends false, which by the flag's
    /// comment lifts a loss rather than reporting one.
    /// </summary>
    public class LossRequest:RequestBase
    {
        public LossRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_CARD_REPORTLOSS;
        }

        /// <summary>
        /// 租户编号
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public String LeaseCode { get; set; }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public String CinemaLinkId { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public String CardNo { get; set; }

        /// <summary>
        /// 芯片号
        /// </summary>
        [JsonProperty(PropertyName = "chipCode")]
        public String ChipCode { get; set; }

        /// <summary>
        /// 介质类型:用于自动匹配卡介质类型的卡号
        /// </summary>
        [JsonProperty(PropertyName = "mediaType")]
        public String MediaType { get; set; }

        /// <summary>
        /// 挂失标志:true挂失，false解挂。
        /// </summary>
        [JsonProperty(PropertyName = "lossFlag")]
        public Boolean LossFlag { get; set; }

        /// <summary>
        /// 操作人账户
        /// </summary>
        [JsonProperty(PropertyName = "operator")]
        public String Operator { get; set; }
    }
}
