namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// 显示用座位模型
    /// </summary>
    public class SeatInfoModel
    {
        /// <summary>
        /// 区域类型id
        /// </summary>
        public string AreaTypeId { get; set; }

        /// <summary>
        ///  区域类型名称
        /// </summary>
        public string AreaTypeName { get; set; }

        /// <summary>
        /// 区域颜色
        /// </summary>
        public string AreaTypeColor { get; set; }

        /// <summary>
        /// Code of the section holding this seat, matching SectionModel.SectionCode.
        /// </summary>
        public string SectionCode { get; set; }

        /// <summary>
        /// Display name of that section.
        /// </summary>
        public string SectionName { get; set; }

        /// <summary>
        /// 区域价格
        /// </summary>
        public decimal AreaPrice { get; set; }

        /// <summary>
        /// 区域手续费
        /// </summary>
        public decimal AreaServiceFee { get; set; }

        /// <summary>
        /// 座位类型
        /// </summary>
        public string SeatTypeName { get; set; }

        /// <summary>
        /// 座位编码
        /// </summary>
        public string SeatCode { get; set; }

        /// <summary>
        /// 列名
        /// </summary>
        public string ColName { get; set; }

        /// <summary>
        /// 行名
        /// </summary>
        public string RowName { get; set; }

        /// <summary>
        /// 行数
        /// </summary>
        public int RowNum { get; set; }

        /// <summary>
        /// 列数
        /// </summary>
        public int ColNum { get; set; }

        /// <summary>
        /// Ticket type chosen for this seat, which may be null until one is picked; AreaPrice and
        /// AreaServiceFee stay separate from it.
        /// </summary>
        public TicketTypePriceModel TicketTypePriceModel { get; set; }
    }
}
