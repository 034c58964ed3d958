/*
 * Names integer codes that come from settings and promotion data. Each enum value must equal the
 * stored code it names, since the values are compared as numbers.
 */
namespace SolnoVo.Modules.Pay.Model
{
    /// <summary>
    /// 扫码付打开方式,即UserSettingModel.ThirdPayType的值(0为扫顾客付款码)
    /// </summary>
    public enum OpenPayWayEnum
    {
        BarCode = 0,
        ShowPayMethod = 1,
        StaticQrCode = 2
    }

    /// <summary>
    /// 优惠券适用类型,即PromoCouponInfo.ProductType的值
    /// </summary>
    public enum CouponApplyType
    {
        GeneralCoupon = 0,
        CouponForTicket = 1,
        CouponForProduct = 2
    }

    /// <summary>
    /// 营销方案的用户类型,即PrevilegeInfo.UserType的值
    /// </summary>
    public enum UserTypeEnum
    {
        /// <summary>
        /// Only the member user type has a name here.
        /// </summary>
        Member = 2
    }
}
