/*
 * Goods sales summary: total sold, refunded and amount, with per-goods detail rows in GoodItems.
 */
using System.Collections.Generic;

namespace SolnoVo.Contract.Models.More
{
    public class GoodSalesStatusModel
    {
        public int GoodSaleCount { get; set; }
        public int RefundCount { get; set; }
        public decimal TotalAmount { get; set; }
        /// <summary>
        /// 模型：GoodSalesDetailModel
        /// </summary>
        public List<GoodSalesDetailModel> GoodItems { get; set; }
    }
}
