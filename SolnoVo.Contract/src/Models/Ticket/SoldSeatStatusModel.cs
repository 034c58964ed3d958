namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// Sale state of one seat in a show, with the order that holds it and whether its ticket has
    /// been printed.
    /// </summary>
    public class SoldSeatStatusModel
    {
        /// <summary>
        /// 座位编号
        /// </summary>
        public string SeatCode { get; set; }

        /// <summary>
        /// 座位状态
        /// </summary>
        public SeatStatus SeatStatus { get; set; }

        /// <summary>
        /// 订单Id
        /// </summary>
        public string OrderId { get; set; }

        /// <summary>
        /// 是否打印
        /// </summary>
        public bool IsPrinted { get; set; }
    }
}
