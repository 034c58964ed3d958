namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// 票型价格模型
    /// </summary>
    public class TicketTypePriceModel
    {
        /// <summary>
        /// 票型id
        /// </summary>
        public string TicketTypeId { get; set; }

        /// <summary>
        /// 票型名称
        /// </summary>
        public string TicketTypeName { get; set; }

        /// <summary>
        /// 票型价格
        /// </summary>
        public decimal TicketTypePrice { get; set; }
    }
}
