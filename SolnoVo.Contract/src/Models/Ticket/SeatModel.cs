namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// 座位实体
    /// </summary>
    public class SeatModel
    {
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
        /// 上边距离
        /// </summary>
        public decimal TopPx { get; set; }

        /// <summary>
        /// 左边距离
        /// </summary>
        public decimal LeftPx { get; set; }

        /// <summary>
        /// 座位类型
        /// </summary>
        public string SeatTypeCode { get; set; }

        /// <summary>
        /// 是否损坏 true  损坏 false  正常
        /// </summary>
        public bool Damaged { get; set; }
    }
}
