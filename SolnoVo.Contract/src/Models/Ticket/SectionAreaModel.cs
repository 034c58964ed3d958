using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// 区域模型
    /// </summary>
    public class SectionAreaModel
    {
        /// <summary>
        /// 分区号
        /// </summary>
        public string SectionCode { get; set; }

        /// <summary>
        /// 分区区域
        /// </summary>
        public List<AreaDetailModel> AreaDetails { get; set; }
    }
}
