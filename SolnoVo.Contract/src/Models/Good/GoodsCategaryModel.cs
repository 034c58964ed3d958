/*
 * A goods category: its ID, its name and an integer order.
 */
namespace SolnoVo.Contract.Models.Good
{
    public class GoodsCategaryModel
    {
        public string CategoryId { get; set; }
        public string CategoryName { get; set; }
        public int CategoryOrder { get; set; }
    }
}
