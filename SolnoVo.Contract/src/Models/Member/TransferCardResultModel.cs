/*
 * Card transfer result: the card's number, type and type name, order id and status, balance,
 * mobile, policy, holder name and ID number, points and expiry date.
 */
using SolnoVo.Contract.Models.Pay;

namespace SolnoVo.Contract.Models.Member
{
    public class TransferCardResultModel
    {
        public string CardNo { get; set; }
        public CardTypeEnum CardType { get; set; }
        public string CardTypeName { get; set; }
        public string OrderId { get; set; }
        public OrderStatus OrderStatus { get; set; }
        public decimal Balance { get; set; }
        public string Mobile { get; set; }
        public string CardPolicy { get; set; }
        public string Name { get; set; }
        public string IDNo { get; set; }
        public long MemberPoints { get; set; }
        public string ExpireDate { get; set; }

      
    }
}
