/*
 * Requests a grant of points to one member account. The cinema id, the upstream order number and
 * the operator are strings. Amount is a long, so it is 0 unless assigned, and the class itself
 * sets no lower or upper bound. Newtonsoft.Json writes every field under its camelCase attribute
 * key.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 积分赠送
    /// </summary>
    public class PointPresentedRequest : RequestBase
    {
        /// <summary>
        /// 积分赠送
        /// </summary>
        public PointPresentedRequest()
        {
            // Targets the point-presented ApiName constant.
            Api = SolnoVo.Modules.DataService.Parameter.ApiName.YKSE_SOLNOVO_CIF_POINT_PRESENTED;
        }
        /// <summary>
        /// 院线系统 会员正式版
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 上游订单号
        /// </summary>
        [JsonProperty(PropertyName = "outTradeNo")]
        public string OutTradeNo { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        [JsonProperty(PropertyName = "accountId")]
        public string AccountId { get; set; }
        /// <summary>
        /// 赠送积分
        /// </summary>
        [JsonProperty(PropertyName = "amount")]
        public long Amount { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        [JsonProperty(PropertyName = "operUser")]
        public string OperUser { get; set; }
    }
}
