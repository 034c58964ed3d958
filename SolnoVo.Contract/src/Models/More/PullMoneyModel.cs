using System;

namespace SolnoVo.Contract.Models.More
{
    /// <summary>
    /// One cash pull taken from the till drawer.
    /// </summary>
    public class PullMoneyModel
    {
        /// <summary>
        /// 序号
        /// </summary>
        public int SequenceNumber { get; set; }
        /// <summary>
        /// 抽出金额
        /// </summary>
        public decimal PullAmount { get; set; }
        /// <summary>
        /// 抽出人
        /// </summary>
        public string PullEmpName { get; set; }
        /// <summary>
        /// 抽出时间
        /// </summary>
        public DateTime PullTime { get; set; }
    }
}
