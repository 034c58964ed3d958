/*
 * Describes a payment entry as JSON through Newtonsoft.Json. The JsonProperty attributes fix the
 * camelCase wire names, so renaming a C# property leaves the JSON unchanged. Each PaymentWay
 * carries its custom payment items as a list of CustomPay objects.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Common
{
    /// <summary>
    /// One element of PaymentWay.CustomPays. Both values are strings, and each is null when its key
    /// is absent from the JSON.
    /// </summary>
    public class CustomPay
    {
        /// <summary>
        /// The wire name comes from this attribute, not from the property, so editing it changes
        /// the JSON format.
        /// </summary>
        [JsonProperty(PropertyName = "customPayId")]
        public string CustomPayId { get; set; }

        [JsonProperty(PropertyName = "customPayName")]
        public string CustomPayName { get; set; }
    }

    /// <summary>
    /// PayAmount is a decimal, so amounts avoid binary floating-point rounding. Keys missing from
    /// the JSON leave their defaults: PointCount and CouponApply stay 0, which for CouponApply
    /// reads as no coupon. CustomPays and the strings stay null, so check them before use.
    /// </summary>
    public class PaymentWay
    {
        /// <summary>
        /// 支付方式编码
        /// </summary>
        [JsonProperty(PropertyName = "paymentMethodCode")]
        public string PaymentMethodCode { get; set; }

        /// <summary>
        /// 支付方式名称
        /// </summary>
        [JsonProperty(PropertyName = "paymentMethodName")]
        public string PaymentMethodName { get; set; }

        /// <summary>
        /// 支付配置ID
        /// </summary>
        [JsonProperty(PropertyName = "paymentConfigId")]
        public string PaymentConfigId { get; set; }

        /// <summary>
        /// 支付金额
        /// </summary>
        [JsonProperty(PropertyName = "payAmount")]
        public decimal PayAmount { get; set; }

        /// <summary>
        /// 可能的值:calculate（云POS计算）,cinema_pos（影院POS计算）
        /// </summary>
        [JsonProperty(PropertyName = "payCode")]
        public string PayCode { get; set; }

        /// <summary>
        /// 支付票据
        /// </summary>
        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        /// <summary>
        /// 账户
        /// </summary>
        [JsonProperty(PropertyName = "accountId")]
        public string AccountId { get; set; }

        /// <summary>
        /// 会员卡编码
        /// </summary>
        [JsonProperty(PropertyName = "memberCardNo")]
        public string MemberCardNo { get; set; }

        /// <summary>
        /// 会员积分
        /// </summary>
        [JsonProperty(PropertyName = "pointCount")]
        public int PointCount { get; set; }

        /// <summary>
        /// 自定义支付项
        /// </summary>
        [JsonProperty(PropertyName = "customPays")]
        public List<CustomPay> CustomPays { get; set; }

        /// <summary>
        /// 是否需要下发优惠券0:不需要下发,1:需要下发
        /// </summary>
        [JsonProperty(PropertyName = "couponApply")]
        public int CouponApply { get; set; }

        /// <summary>
        /// 与配置对应
        /// </summary>
        [JsonProperty(PropertyName = "qrCode")]
        public string QrCode { get; set; }
    }

}
