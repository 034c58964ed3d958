/*
 * Package definition: name, code, member flag and price, split into groups. Each group has an
 * initial price, a required flag, a required number and a list of items. Each item has a type, a
 * default flag, extra money and quantities.
 */
namespace SolnoVo.Contract.Models.Good
{
    using System.Collections.Generic;

    public class PackageInfoModel
    {
        public string PackageName { get; set; }
        public string PackageCode { get; set; }
        public bool MemberFlag { get; set; }
        public decimal PackagePrice { get; set; }
        public List<PackageGroupInfo> PackageGroupInfoList { get; set; }

        public class PackageGroupInfo
        {
            public string GroupId { get; set; }
            public string GroupName { get; set; }
            public decimal InitialPrice { get; set; }
            /// <summary>
            /// 分组是否必选
            /// </summary>
            public bool RequiredFlag { get; set; }
            /// <summary>
            /// Nothing in this class ties RequiredNum to RequiredFlag.
            /// </summary>
            public int RequiredNum { get; set; }
            public List<GroupItemInfo> GroupItemInfoList { get; set; }
            public class GroupItemInfo
            {
                public GoodsType ItemType { get; set; }
                public string ItemCode { get; set; }
                public string ItemName { get; set; }
                public bool DefaultFlag { get; set; }
                public decimal ExtraMoney { get; set; }
                public int ItemQuantity { get; set; }

                /// <summary>
                /// Nullable, as in GoodsInfoModel, so null means no value was given, not zero.
                /// </summary>
                public int? ItemSingleQuantity { get; set; }
                public int? ItemMaterialQuantity { get; set; }

            }
        }
    }
}
