/*
 * Value sets for the pay module's QR-code payment views: the scan type to offer, the order scene
 * being paid, and the result a view reports. Every value is explicitly numbered.
 */
namespace SolnoVo.Contract.Models.Pay
{
    /// <summary>
    /// 扫码支付类型,IPayModule.ShowQrCodePayView的type参数
    /// </summary>
    public enum QrCodeScanType
    {
        AliPay = 0,
        WeChatPay = 1,
        All = 2,
        SuningPay = 3
    }

    /// <summary>
    /// 扫码支付场景,IPayModule.ShowQrCodePayView的payGroupType和ShowQrCodeView的orderCategory参数
    /// </summary>
    public enum ShowQrCodeScene
    {
        TicketNoCinema = 1,
        Good = 2,
        TicketAndGood = 4
    }

    /// <summary>
    /// IPayModule.ShowQrCodeView的返回值
    /// </summary>
    public enum PayStatus
    {
        Success = 1,
        ChangeBarPay = 3
    }
}
