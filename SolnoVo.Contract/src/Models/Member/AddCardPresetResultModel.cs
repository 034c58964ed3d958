/*
 * Result of a card preset: its long ID, a success count and a failure count.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class AddCardPresetResultModel
    {
        public long PresetId { get; set; }
        public int SucceedCount { get; set; }
        public int FailCount { get; set; }
    }
}
