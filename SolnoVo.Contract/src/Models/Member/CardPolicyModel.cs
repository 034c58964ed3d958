/*
 * Pairs a card policy's numeric code with its display name.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class CardPolicyModel
    {
        public long PolicyCode { get; set; }
        public string PolicyName { get; set; }
    }
}
