/*
 * Paged query for goods orders at one cinema, filtered by order number, a pay-amount range,
 * workstation and operator. The amount and page fields are value types, so an instance never holds
 * null for them: any left unset hold 0. Keys here spell workstationId with a lower-case s, unlike
 * the goods catalogue requests, which use workStationId.
 */
using SolnoVo.Modules.DataService.Parameter;

namespace SolnoVo.Modules.DataService.Request.Good
{
    /// <summary>
    /// 获取商品订单查询列表
    /// </summary>
    class GetGoodsOrderInfoListRequest : RequestBase
    {
        /// <summary>
        /// The endpoint is fixed here. This class writes the attribute as the fully qualified
        /// Newtonsoft.Json.JsonProperty instead of relying on a using directive, with the same
        /// effect.
        /// </summary>
        public GetGoodsOrderInfoListRequest()
        {
            Api = ApiName.YKSE_SOLNOVO_ORDER_GETGOODSORDERINFOLIST;
        }

        #region ---请求属性---

        /// <summary>
        /// 影院Id
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 卖品平台的订单Id
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "orderNo")]
        public string OrderNo { get; set; }

        /// <summary>
        /// 最低支付金额
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "minPayAmount")]
        public decimal MinPayAmount { get; set; }

        /// <summary>
        /// 最高支付金额
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "maxPayAmount")]
        public decimal MaxPayAmount { get; set; }

        /// <summary>
        /// 工作站ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "workstationId")]
        public string WorkstationId { get; set; }


        /// <summary>
        /// 操作员Id
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "operatorUserId")]
        public string OperatorUserId { get; set; }

        /// <summary>
        /// 分页编码
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "pageNo")]
        public int PageNo { get; set; }

        /// <summary>
        /// 页大小
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "pageSize")]
        public int PageSize { get; set; }
        #endregion
    }
}
