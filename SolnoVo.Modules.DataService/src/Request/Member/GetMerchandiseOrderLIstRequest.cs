/*
 * Requests one page of a member's merchandise orders by account id. The constructor fixes the Api
 * value, and the caller supplies the page number and page size.
 */
using SolnoVo.Modules.DataService.Parameter;
using SolnoVo.Modules.DataService.Common;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 获得商品订单列表
    /// </summary>
    public class GetMerchandiseOrderLIstRequest : RequestBase
    {
        /// <summary>
        /// No fields are set here besides Api, so PageNo and PageSize stay 0 until assigned.
        /// </summary>
        public GetMerchandiseOrderLIstRequest()
        {
            // Uses the store merchandise-order-list ApiName constant.
            Api = SolnoVo.Modules.DataService.Parameter.ApiName.YKSE_SOLNOVO_ISTORE_GETMERCHANDISEORDERLIST;
        }

        /// <summary>
        /// 会员帐号
        /// </summary>
        [JsonProperty("accountId")]
        public string AccountId { get; set; }
        /// <summary>
        /// 页码
        /// </summary>
        [JsonProperty("pageNo")]
        public int PageNo { get; set; }
        /// <summary>
        /// 页大小
        /// </summary>
        [JsonProperty("pageSize")]
        public int PageSize { get; set; }
    }
}
