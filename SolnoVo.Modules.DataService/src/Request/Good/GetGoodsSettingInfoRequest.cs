/*
 * Request body for the goods setting info of one cinema, sent with just the cinema id.
 */
using SolnoVo.Modules.DataService.Parameter;

namespace SolnoVo.Modules.DataService.Request.Good
{
    /// <summary>
    /// 获取商品订单设置
    /// </summary>
    class GetGoodsSettingInfoRequest : RequestBase
    {
        /// <summary>
        /// Each instance names the same endpoint from the moment it is built.
        /// </summary>
        public GetGoodsSettingInfoRequest()
        {
            Api = ApiName.YKSE_LANTATO_TICKETDS_GOODS_GETGOODSSETTINGINFO;
        }

        /// <summary>
        /// 影院ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
    }
}
