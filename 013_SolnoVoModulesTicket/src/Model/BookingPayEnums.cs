namespace SolnoVo.Modules.Ticket.Model
{
    /// <summary>
    /// Payment-method group of IDataService.GetPaymentMethodGroup (1 tickets, 2 goods, 3 member,
    /// 4 tickets and goods).
    /// </summary>
    public enum PaymentScene
    {
        TICKET = 1
    }

    /// <summary>
    /// Wallet type of IPayModule.ShowQrCodePayView (2 WeChat, 3 Alipay).
    /// </summary>
    public enum QrCodeScanType
    {
        WeChatPay = 2,
        AliPay = 3
    }

    /// <summary>
    /// Order category of the QR payment views (1 tickets).
    /// </summary>
    public enum ShowQrCodeScene
    {
        TicketNoCinema = 1
    }

    /// <summary>
    /// Result of IPayModule.ShowQrCodeView: 1 means paid.
    /// </summary>
    public enum PayStatus
    {
        Success = 1
    }
}
