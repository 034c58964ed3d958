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
        [Description("银联商务在线POS")]
        UmsOnlinePos = 20,
        [Description("银联商务在线POS扫码")]
        UmsOnlinePosUnion = 21,
        [Description("拉卡拉在线POS")]
        LakalaOnlinePos = 22,
        [Description("拉卡拉在线POS扫码")]
        LakalaOnlinePosUnion = 23,
        /// <summary>
        /// Codes the pay module compares with the server's payment method codes by name.
        /// </summary>
        Point,
        CardBalance,
        ElectronicCoupon,
        Accountcharge,
        Privilege,
        RMB,
        Member,
        Integral,
        现金,
        自定义,
        会员积分兑换,
        补贴,
        会员,
        抵券,
        优惠券,
        微信,
        支付宝,
        银联钱包,
        百度钱包,
        京东钱包,
        拉卡拉,
        银行卡,
        招待,
        UMP借记卡,
        UMP贷记卡,
        拉卡拉电子现金,
        拉卡拉借记贷记联合,
        挂账,
        Alipay,
        AlipayScan,
        WechatPayMicro,
        WechatPayScan,
        EpayMicro,
        EpayScan,
        CaptchaValidate,
        OpenAliPay,
        OpenWeChatPay,
        SuningYeePay,
        AliMicroPay,
        WeChatPay,
        SuningPay,
        /// <summary>
        /// Codes the ticket, goods and refund screens compare with the server's payment codes as
        /// text, so their spelling is kept: deposit, cash, bank card, the POS terminal and its
        /// coupons, member coupon, wallets, cloud pay, arrears, member credit card, and the UMS
        /// and Lakala card and QR payments.
        /// </summary>
        Deposit,
        POS,
        POS_COUPON,
        POS_MEMBERCOUPON,
        MEMBER_COUPON,
        WEIXIN,
        UMSCARD,
        UMSALIPAY,
        LAKALACARD,
        LAKALAALIPAYANDWECHAT,
        CASH,
        POS_CASH,
        UNIONCARD,
        ALIPAY,
        ALIPAY_CODE,
        WECHAT,
        WECHAT_CODE,
        CLOUDPAY,
        ARREARS,
        COUPON,
        UMSPOSCARD,
        UMSPOSALIPAY,
        LAKALAPOSCARD,
        LAKALAPOSALIPAYANDWECHAT,
        CreditCard,
        UMS,
        UMSUNION,
        LAKALA,
        LAKALAUNION
    }
}
