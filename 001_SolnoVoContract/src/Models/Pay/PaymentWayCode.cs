using System.ComponentModel;

namespace SolnoVo.Contract.Models.Pay
{
    /// <summary>
    /// 支付方式编码
    /// </summary>
    public enum PaymentWayCode
    {
        /// <summary>
        /// 现金，填充交款金额信息
        /// </summary>
        [Description("现金")]
        Cash = 0,
        /// <summary>
        /// 银行卡
        /// </summary>
        [Description("银行卡")]
        BankCard = 1,
        /// <summary>
        /// 会员卡
        /// </summary>
        [Description("会员卡")]
        MemberCard = 2,
        /// <summary>
        /// 优惠券
        /// </summary>
        [Description("优惠券")]
        Coupon = 3,
        /// <summary>
        /// 微信条码
        /// </summary>
        [Description("微信条码")]
        WeChatBarCode = 4,
        /// <summary>
        /// 微信扫码
        /// </summary>
        [Description("微信扫码")]
        WeChatQRCode = 5,
        /// <summary>
        /// 支付宝条码
        /// </summary>
        [Description("支付宝条码")]
        AliBarCode = 6,
        /// <summary>
        /// 支付宝扫码
        /// </summary>
        [Description("支付宝扫码")]
        AliQRCode = 7,
        /// <summary>
        /// 补贴
        /// </summary>
        [Description("补贴")]
        Subsidy = 8,
        /// <summary>
        /// 第三方优惠券
        /// </summary>
        [Description("第三方优惠券")]
        ThirdPartyCoupon = 9,
        /// <summary>
        /// 苏宁条码
        /// </summary>
        [Description("苏宁条码")]
        SuningPayBarCode = 10,
        /// <summary>
        /// 苏宁扫码
        /// </summary>
        [Description("苏宁扫码")]
        SuningPayQRCode = 11,
        /// <summary>
        /// 招待
        /// </summary>
        [Description("招待")]
        Entertain = 12,
        /// <summary>
        /// 联动条码
        /// </summary>
        [Description("联动条码")]
        UmsBarCode = 13,
        /// <summary>
        /// 联动付款
        /// </summary>
        [Description("联动付款")]
        UmsCard = 14,
        /// <summary>
        /// 会员积分
        /// </summary>
        [Description("会员积分")]
        MemberPoints = 15,
        /// <summary>
        /// 自定义
        /// </summary>
        [Description("自定义")]
        Custom = 16,
        /// <summary>
        /// 积分in账
        /// </summary>
        [Description("积分in账")]
        DebtPay = 17,
        /// <summary>
        /// 拉卡拉在线金
        /// </summary>
        [Description("拉卡拉在线金")]
        LklCard = 18,
        /// <summary>
        /// 拉卡拉二维码在线金
        /// </summary>
        [Description("拉卡拉二维码在线金")]
        LklQrCode = 19,
        /// <summary>
        /// Codes of the ticket part's refund screens that have no member above: deposit, POS
        /// terminal, POS coupon and member coupon, member coupon, WeChat card, and the UMS and
        /// Lakala online (non-terminal) card and QR payments.
        /// </summary>
        Deposit = 20,
        POS = 21,
        POS_COUPON = 22,
        POS_MEMBERCOUPON = 23,
        MEMBER_COUPON = 24,
        WEIXIN = 25,
        UMSCARD = 26,
        UMSALIPAY = 27,
        LAKALACARD = 28,
        LAKALAALIPAYANDWECHAT = 29
    }
}
