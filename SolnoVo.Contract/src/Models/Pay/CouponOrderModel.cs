/*
 * Request to buy CouponCount coupons of one template, tied to a merchandise id and paid through
 * the listed payment ways.
 */
using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Pay
{
    public class CouponOrderModel
    {
        public string TemplaTeCode { get; set; }

        public int CouponCount { get; set; }
        
        public string MerchandiseId { get; set; }

        public List<PaymentWayModel> Payments { get; set; }
    }
}
