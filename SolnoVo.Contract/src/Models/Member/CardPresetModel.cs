/*
 * Summarizes a preset card number range with counts of available, preset and sold cards.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class CardPresetModel
    {
        public long PresetId { get; set; }
        public string Prefixion { get; set; }
        public string Start { get; set; }
        public string End { get; set; }
        public int AvailableCount { get; set; }
        public int PresetedCount { get; set; }
        public int SoldCount { get; set; }
        /// <summary>
        /// PresetedCount plus SoldCount, e.g. 3 preset and 5 sold give 8; AvailableCount is not
        /// part of it.
        /// </summary>
        public int UnavailableCount { get { return PresetedCount + SoldCount; } }
    }
}
