namespace SolnoVo.Contract.Models.Member
{
    /// <summary>
    /// 优惠券记录
    /// </summary>
    public class CouponRecordModel
    {
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string TemplateName { get; set; }
        /// <summary>
        /// 优惠券类型描述
        /// </summary>
        public string TemplateTypeName { get; set; }
        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductTypeName { get; set; }
        /// <summary>
        /// 有效期开始时间
        /// </summary>
        public string StartTime { get; set; }
        /// <summary>
        /// 有效期结束时间
        /// </summary>
        public string EndTime { get; set; }
        /// <summary>
        /// 优惠券状态描述
        /// </summary>
        public string StateName { get; set; }
    }
}
