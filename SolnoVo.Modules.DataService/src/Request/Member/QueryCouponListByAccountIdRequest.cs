/*
 * Pages through the usable electronic coupons of one member account within a chain. The caller
 * supplies the lease code, the account and the page values.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 可用电子优惠券查询
    /// </summary>
    public class QueryCouponListByAccountIdRequest : RequestBase
    {
        /// <summary>
        /// Only Api is set here, so PageNo and PageSize start at 0.
        /// </summary>
        public QueryCouponListByAccountIdRequest()
        {
            // Selects the coupon list-by-account ApiName constant. The property AccoutId still
            // serializes under the key accountId, because the attribute sets the key.
            Api = SolnoVo.Modules.DataService.Parameter.ApiName.YKSE_SOLNOVO_COUPON_QUERYCOUPONLISTBYACCOUNTID;
        }
        
        /// <summary>
        /// 院线编码
        /// </summary>
        [JsonProperty("leaseCode")]
        public string LeaseCode { get; set; }
        /// <summary>
        /// 会员账户ID
        /// </summary>
        [JsonProperty("accountId")]
        public string AccoutId { get; set; }
        /// <summary>
        /// 第几页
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
