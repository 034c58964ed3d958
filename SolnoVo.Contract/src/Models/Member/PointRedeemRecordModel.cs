/*
 * One points redemption entry: order id, goods name, redemption time as text, points spent and
 * cinema.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class PointRedeemRecordModel
    {
        public string OrderId { get; set; }
        public string GoodsName { get; set; }
        public string RedeemTime { get; set; }
        public int RedeemPoints { get; set; }
        public string CinemaName { get; set; }

    }
}
