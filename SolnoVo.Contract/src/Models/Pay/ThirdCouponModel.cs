namespace SolnoVo.Contract.Models.Pay
{
    /// <summary>
    /// Third-party coupon lookup result. Status false means the coupon cannot be used and Reason
    /// says why; Count times FixSupply would give the total sale price.
    /// </summary>
    public class ThirdCouponModel
    {
        /// <summary>
        /// 第三方券模板编码
        /// </summary>
        public string TemplateCode { get; set; }
        /// <summary>
        /// 券名字
        /// </summary>
        public string TemplateName { get; set; }
        /// <summary>
        /// 查询券是否可用
        /// </summary>
        public bool Status { get; set; }
        /// <summary>
        /// 不可用原因
        /// </summary>
        public string Reason { get; set; }
        /// <summary>
        /// 价值
        /// </summary>
        public decimal Value { get; set; }
        /// <summary>
        /// 兑换方式（1-抵扣券，2-赠送影票或卖品, 3-快捷方式,项目自定义类型）
        /// </summary>
        public int ExchangeType { get; set; }
        /// <summary>
        /// 兑换方式描述
        /// </summary>
        public string ExchangeTypeDesc { get; set; }
        /// <summary>
        /// 售价
        /// </summary>
        public decimal FixSupply { get; set; }
        /// <summary>
        /// 张数
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// 第三方券类型
        /// </summary>
        public int ThirdTemplateType { get; set; }
        /// <summary>
        /// 第三方券类型名字
        /// </summary>
        public string ThirdTemplateTypeName { get; set; }
        /// <summary>
        /// 产品类型
        /// </summary>
        public int ProductType { get; set; }
    }
}
