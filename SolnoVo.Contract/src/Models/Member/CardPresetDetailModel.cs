/*
 * Describes one preset card number range by prefix, start and end, listing which card numbers in
 * it are unpreset, preset or already sold.
 */
using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Member
{
    public class CardPresetDetailModel
    {
        public long PresetId { get; set; }
        public string Prefixion { get; set; }
        public string Start { get; set; }
        public string End { get; set; }
        public List<string> UnpresetCarNos { get; set; }
        public List<string> PresetedCardNos { get; set; }
        public List<string> SoldCardNos { get; set; }
    }
}
