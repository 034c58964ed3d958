using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Pay
{
    /// <summary>
    /// 支付方式信息
    /// </summary>
    public class PaymentWayModel
    {
        /// <summary>
        /// 支付方式编码
        /// </summary>
        public string PaymentMethodCode { get; set; }

        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PaymentMethodName { get; set; }

        /// <summary>
        /// 支付方式配置Id
        /// </summary>
        public string PaymentConfigId { get; set; }
        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal PayAmount { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string PayCode { get; set; }
        /// <summary>
        /// 支付Token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// 会员卡账户Id
        /// </summary>
        public string AccountId { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        public string MemberCardNo { get; set; }

        /// <summary>
        /// 使用积分数量
        /// </summary>
        public int PointCount { get; set; }

        /// <summary>
        /// 自定义支付方式对象
        /// </summary>

        public List<CustomPayModel> CustomPays { get; set; }
        /// <summary>
        /// 选择的自定义支付方式对象
        /// </summary>
        public CustomPayModel SelectCustomPay { get; set; }

        /// <summary>
        /// 选择的优惠券是否可用 0不可用 1可用 2总金额不满足
        /// </summary>
        public int CouponApply { get; set; }

        /// <summary>
        /// 预售码
        /// </summary>
        public string QrCode { get; set; }
    }
}
