/*
 * Describes a package as three nested levels bound by Newtonsoft.Json: the package itself, its
 * groups in PackageGroupInfoList, and each group's selectable items in GroupItemInfoList. The
 * flags arrive as strings and are kept unparsed, so callers compare their raw values.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.Good
{
    class GetPackageInfoResponse
    {
        [JsonProperty(PropertyName = "packageName")]
        public string PackageName { get; set; }

        [JsonProperty(PropertyName = "packageCode")]
        public string PackageCode { get; set; }

        [JsonProperty(PropertyName = "packagePrice")]
        public decimal PackagePrice { get; set; }

        [JsonProperty(PropertyName = "memberFlag")]
        public string MemberFlag { get; set; }

        [JsonProperty(PropertyName = "packageGroupInfoList")]
        public List<PackageGroupInfo> PackageGroupInfoList { get; set; }

        /// <summary>
        /// One group within the package. RequiredFlag and RequiredNum come straight from the JSON
        /// and are not checked against the number of entries in GroupItemInfoList.
        /// </summary>
        public class PackageGroupInfo
        {
            [JsonProperty(PropertyName = "groupId")]
            public string GroupId { get; set; }

            [JsonProperty(PropertyName = "groupName")]
            public string GroupName { get; set; }

            [JsonProperty(PropertyName = "initialPrice")]
            public decimal InitialPrice { get; set; }

            [JsonProperty(PropertyName = "requiredFlag")]
            public string RequiredFlag { get; set; }

            [JsonProperty(PropertyName = "requiredNum")]
            public int RequiredNum { get; set; }

            [JsonProperty(PropertyName = "groupItemInfoList")]
            public List<GroupItemInfo> GroupItemInfoList { get; set; }

            /// <summary>
            /// A selectable item inside a group, reached as
            /// GetPackageInfoResponse.PackageGroupInfo.GroupItemInfo.
            /// </summary>
            public class GroupItemInfo
            {
                [JsonProperty(PropertyName = "itemType")]
                public string ItemType { get; set; }

                [JsonProperty(PropertyName = "itemCode")]
                public string ItemCode { get; set; }

                [JsonProperty(PropertyName = "itemName")]
                public string ItemName { get; set; }

                [JsonProperty(PropertyName = "defaultFlag")]
                public string DefaultFlag { get; set; }

                /// <summary>
                /// A decimal amount taken as sent; nothing here adds it to PackagePrice.
                /// </summary>
                [JsonProperty(PropertyName = "extraMoney")]
                public decimal ExtraMoney { get; set; }

                [JsonProperty(PropertyName = "itemQuantity")]
                public int ItemQuantity { get; set; }

                /// <summary>
                /// This is nullable, so an absent or null itemSingleQuantity stays null instead of
                /// becoming 0. ItemMaterialQuantity behaves the same, unlike ItemQuantity, which
                /// defaults to 0.
                /// </summary>
                [JsonProperty(PropertyName = "itemSingleQuantity")]
                public int? ItemSingleQuantity { get; set; }

                [JsonProperty(PropertyName = "itemMaterialQuantity")]
                public int? ItemMaterialQuantity { get; set; }
            }
        }
    }
}
