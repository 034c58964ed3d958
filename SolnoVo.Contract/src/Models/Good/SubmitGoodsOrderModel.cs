/*
 * Request shape for submitting a goods order: the total amount, the sale mode and the lines. Each
 * line carries several prices (item, total, original, real, point and change price), a
 * manual-modify flag and optional package parts with a group price and extra money. Nothing is
 * computed here. OrderAmount and TotalMoney keep whatever the caller sets, and nothing here checks
 * them against Count or the prices.
 */
namespace SolnoVo.Contract.Models.Good
{
    using System.Collections.Generic;

    public class SubmitGoodsOrderModel
    {
        /// <summary>
        /// 单笔总金额
        /// </summary>
        public decimal OrderAmount { get; set; }
        public SaleGoodMode OrderType { get; set; }
        public List<Good> GoodsList { get; set; }

        public class Good
        {
            public string CategoryId { get; set; }
            public string ItemCode { get; set; }
            public string ActivityCode { get; set; }
            public string ItemName { get; set; }
            public bool MemberFlag { get; set; }
            public decimal ItemPrice { get; set; }
            public decimal TotalMoney { get; set; }
            public decimal OriginalPrice { get; set; }
            public decimal RealPrice { get; set; }
            public GoodsType ItemType { get; set; }
            public int Count { get; set; }
            public List<Package> Packages { get; set; }

            /// <summary>
            /// MerchandiseId, PointNum and PointPrice sit beside the cash prices, and no conversion
            /// between them happens here.
            /// </summary>
            public string MerchandiseId { get; set; }
            public int PointNum { get; set; }
            public decimal PointPrice { get; set; }
            public decimal ChangePrice { get; set; }

            public bool IsManualModify { get; set; }
            
            public class Package
            {
                public string GroupId { get; set; }
                public string GroupName { get; set; }
                public decimal GroupPrice { get; set; }
                public GoodsType ItemType { get; set; }
                public string ItemCode { get; set; }
                public string ItemName { get; set; }
                public decimal ExtraMoney { get; set; }
                public int Count { get; set; }
            }
        }
    }
}
