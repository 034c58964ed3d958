using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Request.Ticket
{
    /// <summary>
    /// 卡券再次发放请求
    /// </summary>
    class CouponReissueRequest : RequestBase
    {
        /// <summary>
        /// UniqueCode identifies the reissue call, and each ReissueCoupon entry carries its own
        /// tenant and order.
        /// </summary>
        public CouponReissueRequest()
        {
            // This constant is in the coupon partner API group, not the lantato.pos group.
            Api = ApiName.YKSE_COUPON_PARTNER_REISSUE;
        }

        /// <summary>
        /// 唯一码
        /// </summary>
        [JsonProperty(PropertyName = "uniqueCode")]
        public string UniqueCode { get; set; }

        /// <summary>
        /// 发放的优惠券列表
        /// </summary>
        [JsonProperty(PropertyName = "reissueCouponList")]
        public List<ReissueCoupon> ReissueCouponList { get; set; }

        /// <summary>
        /// 发放的优惠券
        /// </summary>
        public class ReissueCoupon
        {
            /// <summary>
            /// 租户编码
            /// </summary>
            [JsonProperty(PropertyName = "leaseCode")]
            public string LeaseCode { get; set; }

            /// <summary>
            /// 系统来源
            /// </summary>
            [JsonProperty(PropertyName = "systemSource")]
            public string SystemSource { get; set; }

            /// <summary>
            /// 订单Id
            /// </summary>
            [JsonProperty(PropertyName = "orderId")]
            public string OrderId { get; set; }

            /// <summary>
            /// 操作人
            /// </summary>
            [JsonProperty(PropertyName = "operateUser")]
            public string OperateUser { get; set; }

            /// <summary>
            /// 卡券号
            /// </summary>
            [JsonProperty(PropertyName = "couponCodes")]
            public List<string> CouponCodes { get; set; }
        }
    }
}
