/*
 * One card recharge history entry: order id, trade time, cinema, amount, balances before and
 * after, validity months and expiry, payment method name, refund flag, pay code and item type code
 * with its display name.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class RechargeRecordModel
    {
        public string OrderId { get; set; }
        public string TradeTime { get; set; }
        public string Cinema { get; set; }
        public decimal RechargeAmount { get; set; }
        public decimal BeforeBalance { get; set; }
        public int RechargeExpireMonth { get; set; }
        public string ExpireDate { get; set; }
        public string PaymentWayName { get; set; }
        public decimal AfterBalance { get; set; }
        public bool RefundFlag { get; set; }
        public string PayCode { get; set; }
        public string ItemType { get; set; }
        public string ItemTypeName { get; set; }
    }
}
