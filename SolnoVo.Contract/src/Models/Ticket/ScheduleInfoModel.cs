/*
 * Holds one screening as shown on screen: its show time and hall, its standard and lowest prices,
 * whether it is on sale, the film, and lists of ticket-type prices, area prices and service fees.
 * Only the end time is computed; every other member is plain stored data.
 */
using System;
using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// 显示用排期模型
    /// </summary>
    public class ScheduleInfoModel
    {
        public bool ThroughStatus { get; set; }

        public string ScheduleId { get; set; }
        public string ScheduleKey { get; set; }

        public string CinemaLinkId { get; set; }

        public DateTime ShowDateTime { get; set; }

        /// <summary>
        /// Computed on each read as ShowDateTime plus Film.Duration minutes, so Film must be set
        /// first, or reading this throws NullReferenceException. For example, a 19:00 show with a
        /// Duration of 120 ends at 21:00.
        /// </summary>
        public DateTime EndDateTime
        {
            get
            {
                return ShowDateTime.AddMinutes(this.Film.Duration);
            }
        }

        public DateTime SaleEndDateTime { get; set; } //售票截止时间

        public string HallCode { get; set; }

        public string HallName { get; set; }

        /// <summary>
        /// 标准票价（展示票价）
        /// </summary>
        public decimal StandardPrice { get; set; }

        public decimal LeastPrice { get; set; }

        /// <summary>
        /// ReserveSeatInfoModel.DisplaySaleStatus reads this flag to choose its text: true shows
        /// "可售" and false shows "不可售".
        /// </summary>
        public bool SaleStatus { get; set; }

        public string SessionCode { get; set; }

        /// <summary>
        /// 是否为直播大片（大屏电影）
        /// </summary>
        public bool BlockBookingFlag { get; set; }
        /// <summary>
        /// 是否是最低价格的场次
        /// </summary>
        public bool LeastPriceFlag { get; set; }

        /// <summary>
        /// 影片信息
        /// </summary>
        public FilmModel Film { get; set; }

        /// <summary>
        /// 票型和价格
        /// </summary>
        public List<TicketTypePriceModel> TicketTypePrices { get; set; }

        /// <summary>
        /// 区域价格
        /// </summary>
        public List<AreaPriceModel> AreaPrices { get; set; }

        /// <summary>
        /// 服务费
        /// </summary>
        public List<ServiceFeeModel> ServiceFees { get; set; }
    }
}
