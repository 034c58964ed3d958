/*
 * Request body for presetting a range of member card numbers. It carries the lease and cinema ids,
 * the operator, a number prefix, begin and end numbers, a comma-separated skip list and a flag for
 * skipping the last number.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    public class AddCardPresetRequest : RequestBase
    {
        /// <summary>
        /// CardNoBegin and CardNoEnd are strings, so leading zeros survive as written. For example,
        /// a begin of 0001 stays four characters, where a numeric type would hold it as 1.
        /// </summary>
        public AddCardPresetRequest()
        {
            this.Api = ApiName.YKSE_SOLNOVO_CARD_ADDCARDPRESET;
        }
        /// <summary>
        /// 租户编号
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }
        /// <summary>
        /// Pos机编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        [JsonProperty(PropertyName = "operator")]
        public string Operator { get; set; }
        /// <summary>
        /// 卡号前缀
        /// </summary>
        [JsonProperty(PropertyName = "cardNoPre")]
        public string CardNoPre { get; set; }
        /// <summary>
        /// 卡号起始号
        /// </summary>
        [JsonProperty(PropertyName = "cardNoBegin")]
        public string CardNoBegin { get; set; }
        /// <summary>
        /// 卡号结束号
        /// </summary>
        [JsonProperty(PropertyName = "cardNoEnd")]
        public string CardNoEnd { get; set; }
        /// <summary>
        /// 需要跳过的卡号，多个卡号用逗号分隔，该字段可为空，小于7000张卡，最大长度2000字符
        /// </summary>
        [JsonProperty(PropertyName = "skipNos")]
        public string SkipNos { get; set; }
        /// <summary>
        /// 号段是否跳过最后一个，如果不跳过，最后一个不可为9999
        /// </summary>
        [JsonProperty(PropertyName = "endwithSkip")]
        public bool EndWithSkip { get; set; }
    }
}
