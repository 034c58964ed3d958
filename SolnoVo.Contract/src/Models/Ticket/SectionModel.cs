using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// 区域实体
    /// </summary>
    public class SectionModel
    {
        /// <summary>
        /// 分区损坏的座位数量
        /// </summary>
        public int DamagedSeatsCount { get; set; }

        /// <summary>
        /// 影厅长度
        /// </summary>
        public decimal SeatLength { get; set; }

        /// <summary>
        /// 座位模式
        /// </summary>
        public string SeatMode { get; set; }

        /// <summary>
        /// 分区id
        /// </summary>
        public string SeatSectionId { get; set; }

        /// <summary>
        /// 影厅宽度
        /// </summary>
        public decimal SeatWide { get; set; }

        /// <summary>
        /// 分区编码
        /// </summary>
        public string SectionCode { get; set; }

        /// <summary>
        /// 分区名称
        /// </summary>
        public string SectionName { get; set; }

        /// <summary>
        /// 分区的总座位数
        /// </summary>
        public decimal TotalSeatsCount { get; set; }

        /// <summary>
        /// 分区的座位列表
        /// </summary>
        public List<SeatModel> Seats { get; set; }
    }
}
