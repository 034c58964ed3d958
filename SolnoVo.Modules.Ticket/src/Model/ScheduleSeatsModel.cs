using SolnoVo.Contract.Models.Ticket;
using System.Collections.Generic;

namespace SolnoVo.Modules.Ticket.Model
{
    /// <summary>
    /// Holds just an Id and an S string.
    /// </summary>
    public class DimensionalModel
    {
        public string Id { get; set; }
        public string S { get; set; }
    }

    /// <summary>
    /// 场次座位信息
    /// </summary>
    public class ScheduleSeatsModel
    {
        /// <summary>
        /// 外部锁座ID
        /// </summary>
        public string OutLockId { get; set; }
        /// <summary>
        /// 影轮锁座ID
        /// </summary>
        public string LockOrderId { get; set; }

        /// <summary>
        /// 场次信息
        /// </summary>
        public ScheduleInfoModel ScheduleModel { get; set; }

        /// <summary>
        /// 座位信息
        /// </summary>
        public List<SeatMapInfoModel> SeatInfoModels { get; set; }
    }
}
