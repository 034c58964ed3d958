/*
 * Describes one third-party coupon template as read from JSON in a flat shape with no nested
 * types. It holds identity and status strings, a decimal face value and fixed amount, and int
 * codes each paired with a text description.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Pay
{
    /// <summary>
    /// An int code defaults to 0 when its key is absent, so a missing productType reads as 0, which
    /// is none of the three listed product types. ExchangeType and ThirdTemplateType likewise
    /// cannot tell an absent key from a real 0. Value and FixSupply are decimal, so currency
    /// amounts stay exact in base ten. Count is the permitted sale quantity, and nothing here
    /// checks a requested quantity against it.
    /// </summary>
    class ThirdCouponQueryResponse
    {
        /// <summary>
        /// 联票模板编码
        /// </summary>
        [JsonProperty(PropertyName = "templateCode")]
        public string TemplateCode { get; set; }

        /// <summary>
        /// 联票模板名称
        /// </summary>
        [JsonProperty(PropertyName = "templateName")]
        public string TemplateName { get; set; }

        /// <summary>
        /// 联票模板状态
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }

        /// <summary>
        /// 停用原因
        /// </summary>
        [JsonProperty(PropertyName = "reason")]
        public string Reason { get; set; }

        /// <summary>
        /// 联票面值
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        public decimal Value { get; set; }

        /// <summary>
        /// 抵扣类型
        /// </summary>
        [JsonProperty(PropertyName = "exchangeType")]
        public int ExchangeType { get; set; }

        /// <summary>
        /// 抵扣类型描述
        /// </summary>
        [JsonProperty(PropertyName = "exchangeTypeDesc")]
        public string ExchangeTypeDesc { get; set; }

        /// <summary>
        /// 定额
        /// </summary>
        [JsonProperty(PropertyName = "fixSupply")]
        public decimal FixSupply { get; set; }

        /// <summary>
        /// 允许售卖数量
        /// </summary>
        [JsonProperty(PropertyName = "count")]
        public int Count { get; set; }

        /// <summary>
        /// 系统内部联票类型
        /// </summary>
        [JsonProperty(PropertyName = "thirdTemplateType")]
        public int ThirdTemplateType { get; set; }

        /// <summary>
        ///系统内部联票类型名称
        /// </summary>
        [JsonProperty(PropertyName = "thirdTemplateTypeName")]
        public string ThirdTemplateTypeName { get; set; }

        /// <summary>
        ///联票类型: 普通小吃卡（1）、零食大礼包(2)、洲际零食卡(3)
        /// </summary>
        [JsonProperty(PropertyName = "productType")]
        public int ProductType { get; set; }
    }
}
