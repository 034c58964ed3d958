/*
 * One member points history entry: date, order id and origin remark, points amount, goods name,
 * channel code and name, and cinema.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class MemberPointRecordModel
    {
        public string OperationDate { get; set; }
        public string OrderId { get; set; }
        public string OrderFromRemark { get; set; }
        public decimal MemberPoints { get; set; }

        public string GoodsName { get; set; }
        public string ChannelCode { get; set; }
        public string ChannelName { get; set; }

        public string CinemaName { get; set; }

    }
}
