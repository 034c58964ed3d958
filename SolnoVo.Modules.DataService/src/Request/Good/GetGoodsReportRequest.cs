/*
 * Request body for a goods report at one cinema, narrowed by item code and item name and tagged
 * with the operator's user id. Every field is a string, mapped to its camelCase key by
 * Newtonsoft.Json.
 */
using SolnoVo.Modules.DataService.Parameter;

namespace SolnoVo.Modules.DataService.Request.Good
{
    /// <summary>
    /// 商品报表查询
    /// </summary>
    class GetGoodsReportRequest : RequestBase
    {
        /// <summary>
        /// The endpoint is fixed at construction, before the caller's initializer sets the filters.
        /// </summary>
        public GetGoodsReportRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_ORDER_GETGOODSREPORT;
        }

        #region ---属性---

        /// <summary>
        /// 影院Id
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 商品Code
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "itemCode")]
        public string ItemCode { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "itemName")]
        public string ItemName { get; set; }

        /// <summary>
        /// 操作用户ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }

        #endregion
    }
}
