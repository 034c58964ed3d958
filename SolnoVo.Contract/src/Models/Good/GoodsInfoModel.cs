/*
 * Data for a sellable goods item: category, code, name, quantity, type, price, spec, barcodes,
 * flags and pictures. It also has nullable single and material quantities and a list of integral
 * and extra-money pairs.
 */
namespace SolnoVo.Contract.Models.Good
{
    using System.Collections.Generic;

    public class GoodsInfoModel
    {
        public string CategoryId { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public int ItemQuantity { get; set; }
        public GoodsType ItemType { get; set; }
        public int TipsCount { get; set; }
        public decimal ItemPrice { get; set; }
        public string ItemSpec { get; set; }
        public int SortNo { get; set; }
        public List<string> BarCode { get; set; }
        public string DisplayBarCode
        {
            get
            {
                // A null BarCode gives empty text, and an empty list also gives empty text.
                // Otherwise the codes are joined with commas, so ["A1","B2"] becomes "A1,B2".
                if (this.BarCode == null)
                {
                    return "";
                }
                return string.Join(",", this.BarCode);
            }
        }
        public string FastCode { get; set; }
        public string ItemPic { get; set; }
        public bool RecommendFlag { get; set; }
        public bool MemberFlag { get; set; }
        public bool IntegralFlag { get; set; }
        /// <summary>
        /// Nullable, so null means no value was supplied, which is not the same as zero.
        /// </summary>
        public int? ItemSingleQuantity { get; set; }
        public int? ItemMaterialQuantity { get; set; }
        public List<IntegralInfo> IntegralInfoList { get; set; }

        public class IntegralInfo
        {
            public int Integral { get; set; }
            public decimal ExtraMoney { get; set; }
        }
    }
}
