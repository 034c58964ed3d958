/*
 * Fetches one page of point order details for a member account. The class itself does not enforce
 * the page-size limit in the existing comment, so callers must keep it.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 积分明细查询
    /// </summary>
    class QueryPointDetailRequest : RequestBase
    {

        /// <summary>
        /// 积分明细查询
        /// </summary>
        public QueryPointDetailRequest()
        {
            // Targets the point order-detail query constant.
            Api = SolnoVo.Modules.DataService.Parameter.ApiName.YKSE_SOLNOVO_CIF_POINT_ORDERDETAILQUERY;
        }

        /// <summary>
        /// 会员账户ID
        /// </summary>
        [JsonProperty(PropertyName = "accountId")]
        public string AccountId { get; set; }
        /// <summary>
        /// 当前页码
        /// </summary>
        [JsonProperty(PropertyName = "pageNo")]
        public int PageNo { get; set; }
        /// <summary>
        /// 页大小，不能大于20
        /// </summary>
        [JsonProperty(PropertyName = "pageSize")]
        public int PageSize { get; set; }
    }
}
