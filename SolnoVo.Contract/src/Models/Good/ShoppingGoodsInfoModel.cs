/*
 * Describes one item in a shopping order by category, code, name, type, quantity, price, member
 * flag and extra money, plus an optional list of package entries. Each package entry repeats the
 * item fields and adds its group id and name, sort order, whether the group is required, and an
 * initial price.
 */
using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Good
{
    public class ShoppingGoodsInfoModel
    {
        public string CategoryId { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public GoodsType ItemType { get; set; }
        public int ItemQuantity { get; set; }
        public decimal ItemPrice { get; set; }
        public bool MemberFlag { get; set; }
        public decimal ExtraMoney { get; set; }
        /// <summary>
        /// Not created anywhere in this class, so it stays null until a caller assigns it.
        /// </summary>
        public List<GoodPackageInfo> GoodPackageInfoList { get; set; }

        public class GoodPackageInfo
        {
            public int SortNo { get; set; }
            public string GroupId { get; set; }
            public string GroupName { get; set; }
            public bool RequiredFlag { get; set; }
            public decimal InitialPrice { get; set; }
            public string ItemCode { get; set; }
            public string ItemName { get; set; }
            public GoodsType ItemType { get; set; }
            public int ItemQuantity { get; set; }
            public decimal ItemPrice { get; set; }
            public decimal ExtraMoney { get; set; }

        }
    }
}
