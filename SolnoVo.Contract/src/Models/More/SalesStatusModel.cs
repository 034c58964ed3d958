using System.Collections.Generic;

using SolnoVo.Contract.Models.Pay;

namespace SolnoVo.Contract.Models.More
{
    /// <summary>
    /// Sales summary for a cashier, with ticket and goods amounts kept apart and a total per
    /// payment method.
    /// </summary>
    public class SalesStatusModel
    {
        /// <summary>
        /// 影票总金额
        /// </summary>
        public decimal TicketAmount { get; set; }

        /// <summary>
        /// 售出总数
        /// </summary>
        public int SaleCount { get; set; }

        /// <summary>
        /// 退货总数
        /// </summary>
        public int RefundCount { get; set; }

        /// <summary>
        /// 影票退款金额
        /// </summary>
        public decimal TicketRefundAmount { get; set; }

        /// <summary>
        /// 商品总金额
        /// </summary>
        public decimal GoodAmount { get; set; }

        /// <summary>
        /// 商品退款金额
        /// </summary>
        public decimal GoodRefundAmount { get; set; }

        /// <summary>
        /// 模型：SalesPaymentDetialModel
        /// </summary>
        public List<SalesPaymentDetialModel> PaymentItems { get; set; } 
    }
}
