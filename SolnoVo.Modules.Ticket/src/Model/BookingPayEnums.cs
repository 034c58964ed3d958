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
}
