using System;
using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// 排期实体
    /// </summary>
    public class ScheduleModel
    {
        /// <summary>
        /// 排期id
        /// </summary>
        public string ScheduleId { get; set; }

        /// <summary>
        /// Carried with ScheduleId; the two are not derived from each other here.
        /// </summary>
        public string ScheduleKey { get; set; }

        /// <summary>
        /// 影院编码
        /// </summary>
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 演出时间
        /// </summary>
        public DateTime ShowDateTime { get; set; }

        /// <summary>
        /// 售票截止时间
        /// </summary>
        public DateTime SaleEndDateTime { get; set; }

        /// <summary>
        /// 影片结束时间
        /// </summary>
        public DateTime EndDateTime
        {
            get
            {
                // Film must be set before reading this, or the getter throws
                // NullReferenceException. Example: ShowDateTime 14:00 plus Duration 95 gives
                // 15:35.
                return ShowDateTime.AddMinutes(this.Film.Duration);
            }
        }

        /// <summary>
        /// 影厅编码
        /// </summary>
        public string HallCode { get; set; }

        /// <summary>
        /// 影厅名称
        /// </summary>
        public string HallName { get; set; }

        /// <summary>
        /// 座位数
        /// </summary>
        public int HallSeatCount { get; set; }

        /// <summary>
        /// 标准票价
        /// </summary>
        public decimal StandardPrice { get; set; }

        /// <summary>
        /// Lowest price for the show, kept apart from StandardPrice.
        /// </summary>
        public decimal LeastPrice { get; set; }

        /// <summary>
        /// 是否 直通车 false:否 true:是
        /// </summary>
        public bool ThroughStatus { get; set; }

        /// <summary>
        /// 售卖状态 false：不可售 true:可售
        /// </summary>
        public bool SaleStatus { get; set; }

        /// <summary>
        /// 已售票数
        /// </summary>
        public int SaleCount { get; set; }

        /// <summary>
        /// 直通车场次 （拥有相同演出时间）
        /// </summary>
        public List<ScheduleModel> ThroughList { get; set; }

        /// <summary>
        /// 直播大片标记 true：大片 false：非大片
        /// </summary>
        public bool BlockBookingFlag { get; set; }

        /// <summary>
        /// 不存储数据库,查询包含影片信息
        /// </summary>
        public string FilmId { get { return Film.FilmCode; } }

        /// <summary>
        /// 不存储数据，影片对应的模型
        /// </summary>
        public FilmModel Film { get; set; }

        /// <summary>
        /// 大片价格
        /// </summary>
        public BlockBookingPriceModel BlockBookingPrice { get; set; }

        /// <summary>
        /// 直播大片价格
        /// </summary>
        public class BlockBookingPriceModel
        {
            /// <summary>
            /// 价格类型
            /// </summary>
            public string PriceType { get; set; }

            /// <summary>
            /// 票型ID
            /// </summary>
            public string TicketTypeId { get; set; }

            /// <summary>
            /// 场次价格
            /// </summary>
            public decimal SchedulePrice { get; set; }

            /// <summary>
            /// 标准价格
            /// </summary>
            public decimal StandardShowPrice { get; set; }

            /// <summary>
            /// 手续费
            /// </summary>
            public decimal ServiceFee { get; set; }
        }
    }
}
