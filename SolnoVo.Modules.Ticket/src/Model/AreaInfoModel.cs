namespace SolnoVo.Modules.Ticket.Model
{
    /// <summary>
    ///     区域信息
    /// </summary>
    public class AreaInfoModel
    {
        /// <summary>
        ///     区域类型编号
        /// </summary>
        public string AreaTypeId { get; set; }

        /// <summary>
        ///     区域类型名称
        /// </summary>
        public string AreaTypeName { get; set; }

        /// <summary>
        ///     区域类型颜色
        /// </summary>
        public string AreaTypeColor { get; set; }

        /// <summary>
        ///     区域票价
        /// </summary>
        public decimal AreaPrice { get; set; }

        /// <summary>
        ///     区域影院服务费
        /// </summary>
        public decimal AreaServiceFee { get; set; }

        /// <summary>
        /// Total for one seat in this area, for example 35.00 price + 3.00 service fee = 38.00. It
        /// is computed on each read and never stored.
        /// </summary>
        public decimal TotalFee
        {
            get { return AreaPrice + AreaServiceFee; }
        }
    }
}
