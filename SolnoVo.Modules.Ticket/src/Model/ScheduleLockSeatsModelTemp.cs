using System.Collections.Generic;
using SolnoVo.Contract.Models.Ticket;
using System;

namespace SolnoVo.Modules.Ticket.Model
{
    /// <summary>
    /// 场次座位信息，锁座使用
    /// </summary>
    public class ScheduleLockSeatsModelTemp
    {
        /// <summary>
        /// 影轮锁座时间
        /// </summary>
        public DateTime LockTime { get; set; }

        /// <summary>
        /// 本地锁座ID
        /// </summary>
        public string LockOrderId { get; set; }
        /// <summary>
        /// 外部锁座ID
        /// </summary>
        public string OutLockId { get; set; }
        /// <summary>
        /// 影院外部链接ID
        /// </summary>
        public string CinemaLinkId { get; set; }
        /// <summary>
        /// 场次ID
        /// </summary>
        public string ScheduleId { get; set; }
        /// <summary>
        /// 场次通贯标识
        /// </summary>
        public string ThroughFlag { get; set; }
        /// <summary>
        /// 场次识别ID
        /// </summary>
        public string ScheduleKey { get; set; }
        /// <summary>
        /// 影院座位编号
        /// </summary>
        public List<string> SeatCodes { get; set; }
    }
}
