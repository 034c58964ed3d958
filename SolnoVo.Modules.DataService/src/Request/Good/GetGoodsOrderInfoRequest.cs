/*
 * Request body for looking up a single goods order by pickup code at one cinema, with the
 * operator's user id attached.
 */
using SolnoVo.Modules.DataService.Parameter;

namespace SolnoVo.Modules.DataService.Request.Good
{
    /// <summary>
    /// 获取商品订单查询
    /// </summary>
    class GetGoodsOrderInfoRequest : RequestBase
    {
        /// <summary>
        /// The endpoint is fixed at construction. All three fields are strings, so any left
        /// unassigned are null.
        /// </summary>
        public GetGoodsOrderInfoRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_ORDER_GETGOODSORDERINFO;
        }

        #region ---属性---

        /// <summary>
        /// 影院ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 取货码
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "pickupCode")]
        public string PickupCode { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }

        #endregion
    }
}
