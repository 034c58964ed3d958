using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.Pay
{
    /// <summary>
    /// 卡券商品详情查询
    /// </summary>
    internal class QueryCouponInfoListRequest : RequestBase
    {
        /// <summary>
        /// This queries coupon details for the given tenant and a list of coupon codes.
        /// </summary>
        public QueryCouponInfoListRequest()
        {
            // This constant is in the coupon API group, not the lantato.pos group.
            Api = ApiName.YKSE_COUPON_QUERYCOUPONINFOLIST;
        }

        /// <summary>
        /// 租户编码
        /// </summary>
        [JsonProperty(PropertyName = "leaseCode")]
        public string LeaseCode { get; set; }

        /// <summary>
        /// 卡券编码
        /// </summary>
        [JsonProperty(PropertyName = "couponCodes")]
        public List<string> CouponCodes { get; set; }
    }
}
