using System;
using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Ticket
{
    public class ReserveSeatInfoModel
    {
        /// <summary>
        /// Identifier of the reservation order that holds these seats.
        /// </summary>
        public string ReserveOrderId { get; set; }

        /// <summary>
        ///锁座原因
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 锁座人
        /// </summary>
        public string ReserveUser { get; set; }

        /// <summary>
        /// 锁座时间
        /// </summary>
        public DateTime ReserveDate { get; set; }

        /// <summary>
        /// 标识符 （影厅编码+"-"+影片开始时间yyyyMMddHHmm）
        /// </summary>
        public string Identifier { get; set; }

        /// <summary>
        /// 座位数
        /// </summary>
        public int SeatNum { get; set; }

        /// <summary>
        /// 排期售卖状态
        /// </summary>
        public string DisplaySaleStatus
        {
            get
            {
                // Reads Schedule with no null check, so the getter throws NullReferenceException
                // while Schedule is unset; set Schedule before binding this for display.
                return Schedule.SaleStatus ? "可售" : "不可售";
            }
        }

        /// <summary>
        /// 排期
        /// </summary>
        public ScheduleInfoModel Schedule { get; set; }

        /// <summary>
        /// 座位列表
        /// </summary>
        public List<SeatInfoModel> Seats { get; set; }
    }
}
