/*
 * Data holder for a workstation ID and three integer time settings: sale, refund and release of
 * booking orders.
 */
namespace SolnoVo.Contract.Models.Basic
{
    public class CinemaPosInfo
    {
        public int SaleTime { get; set; }
        public int RefundTime { get; set; }
        public string WorkStationId { get; set; }
        
        /// <summary>
        /// 释放订票时间
        /// </summary>
        public int ReleaseBookingOrderTime { get; set; }
    }
}
