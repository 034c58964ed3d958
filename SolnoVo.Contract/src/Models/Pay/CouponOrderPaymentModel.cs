/*
 * One promotion or account used to pay a coupon order: type, code, account, member card, point
 * count and token.
 */
namespace SolnoVo.Contract.Models.Pay
{
    public class CouponOrderPaymentModel
    {
        public string PromotionTypeEnum { get; set; }

        public string PromotionCode { get; set; }

        public string AccountId { get; set; }

        public string MemberCardNo { get; set; }

        public int PointCount { get; set; }

        public string Token { get; set; }
    }
}
