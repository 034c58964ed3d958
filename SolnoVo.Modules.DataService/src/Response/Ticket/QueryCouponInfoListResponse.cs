using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// 查询卷信息列表响应值
    /// </summary>
    internal class QueryCouponInfoListResponse
    {
        /// <summary>
        /// 卷码
        /// </summary>
        [JsonProperty(PropertyName = "couponCode")]
        public string CouponCode { get; set; }

        /// <summary>
        /// 卷名
        /// </summary>
        [JsonProperty(PropertyName = "couponName")]
        public string CouponName { get; set; }

        /// <summary>
        /// 面值
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        public decimal Value { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [JsonProperty(PropertyName = "state")]
        public int State { get; set; }

        /// <summary>
        /// 状态名称
        /// </summary>
        [JsonProperty(PropertyName = "stateName")]
        public string StateName { get; set; }

        /// <summary>
        /// 商品类型
        /// </summary>
        [JsonProperty(PropertyName = "productType")]
        public int ProductType { get; set; }

        /// <summary>
        /// 类型名称
        /// </summary>
        [JsonProperty(PropertyName = "productTypeName")]
        public string ProductTypeName { get; set; }

        /// <summary>
        /// 券码模板编号
        /// </summary>
        [JsonProperty(PropertyName = "templateCode")]
        public string TemplateCode { get; set; }

        /// <summary>
        /// 平台券类型
        /// </summary>
        [JsonProperty(PropertyName = "templateType")]
        public string TemplateType { get; set; }

        /// <summary>
        /// 券码类型名称
        /// </summary>
        [JsonProperty(PropertyName = "templateTypeName")]
        public string TemplateTypeName { get; set; }

        /// <summary>
        /// 真实价格（折扣卷为比例）
        /// </summary>
        [JsonProperty(PropertyName = "realPrice")]
        public decimal RealPrice { get; set; }
    }
}
