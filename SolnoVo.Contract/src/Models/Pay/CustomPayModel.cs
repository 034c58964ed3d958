/*
 * Pairs a custom payment method's id with its display name.
 */
namespace SolnoVo.Contract.Models.Pay
{
    public class CustomPayModel
    {
        public string CustomPayId { get; set; }

        public string CustomPayName { get; set; }
    }
}
