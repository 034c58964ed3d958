/*
 * Links a seat area type id to its price.
 */
namespace SolnoVo.Contract.Models.Ticket
{
    public class AreaPriceModel
    {
        public string AreaTypeId { get; set; }

        public decimal AreaPrice { get; set; }
    }
}
