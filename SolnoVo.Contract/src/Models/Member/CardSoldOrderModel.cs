/*
 * Card sale order request: order and pay amounts, card number, cost and amount, remark, password,
 * a verified flag, an activity code, a change cost and a membership fee. CardChangeOrderModel
 * derives from it and adds a token, the old card number and a change type.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class CardSoldOrderModel
    {
        public decimal OrderAmount { get; set; }
        public decimal PayAmount { get; set; }
        public string CardNo { get; set; }
        public decimal CardCost{ get; set; }
        public decimal CardAmount{ get; set; }
        public string Remark{ get; set; }
        public string Password { get; set; }
        public bool IsVerified { get; set; }
        /// <summary>
        /// 充送协议编码-办理
        /// </summary>
        public long PolicyCode { get; set; }
        /// <summary>
        /// 活动编码-开卡
        /// </summary>
        public string ActivityCode { get; set; }
        /// <summary>
        /// 变更费
        /// </summary>
        public decimal ChangeCost { get; set; }
        /// <summary>
        /// 会员费
        /// </summary>
        public decimal MembershipFee { get; set; }
    }
}
