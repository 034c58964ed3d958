/*
 * Holds a single token value from a validation result.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class ValidateResultModel
    {
        public string Token { get; set; }
    }
}
