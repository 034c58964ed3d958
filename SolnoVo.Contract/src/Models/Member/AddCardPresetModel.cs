/*
 * Input for presetting cards: a prefix, a start and an end as strings, numbers to skip, and a
 * LastOnly flag.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class AddCardPresetModel
    {
        public string Prefixion { get; set; }
        public string Start { get; set; }
        public string End { get; set; }
        public string SkipNos { get; set; }
        public bool LastOnly { get; set; }
    }
}
