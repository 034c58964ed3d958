namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// 服务费模型
    /// </summary>
    public class ServiceFeeModel
    {
        /// <summary>
        /// 区域类型
        /// </summary>
        public string AreaTypeId { get; set; }

        /// <summary>
        /// 区域服务费
        /// </summary>
        public decimal AreaServiceFee { get; set; }
    }
}
