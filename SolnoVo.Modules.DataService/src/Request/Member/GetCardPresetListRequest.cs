/*
 * Describes a paged query for card presets: PageNo and PageSize choose the page, while LeaseCode,
 * CinemaLinkId, PresetId and CardNo narrow the list, each sent under the key in its attribute.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 获取卡预设列表请求体
    /// </summary>
    public class GetCardPresetListRequest:RequestBase
    {
        /// <summary>
        /// PageNo and PageSize are plain ints and start at 0 unless set; PresetId is a nullable
        /// long, so it stays null when no single preset is asked for, unlike the non-nullable id in
        /// DeleteCardPresetRequest.
        /// </summary>
        public GetCardPresetListRequest()
        {
            this.Api = ApiName.YKSE_SOLNOVO_CARD_GETCARDPRESETS;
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
        /// 页码
        /// </summary>
        [JsonProperty(PropertyName = "pageNo")]
        public int PageNo { get; set; }

        /// <summary>
        /// 每页数量
        /// </summary>
        [JsonProperty(PropertyName = "pageSize")]
        public int PageSize { get; set; }

        /// <summary>
        /// 卡预设ID号
        /// </summary>
        [JsonProperty(PropertyName = "presetId")]
        public long? PresetId { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        [JsonProperty(PropertyName = "cardNo")]
        public string CardNo { get; set; }
    }
}
