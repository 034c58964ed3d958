/*
 * Maps a goods order's JSON onto typed objects through Newtonsoft.Json attributes. The outer class
 * holds order-level fields, Good holds each line item from goodsList, and Package holds the
 * components in a line item's packageItems. Deserialization fills this tree from the top down.
 * Nothing here computes or checks values.
 */
using SolnoVo.Modules.DataService.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.Good
{
    /// <summary>
    /// It has no access modifier, so it is internal and visible only inside this assembly.
    /// </summary>
    class GetGoodsOrderInfoResponse
    {
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

        [JsonProperty(PropertyName = "channelType")]
        public string ChannelType { get; set; }

        [JsonProperty(PropertyName = "orderStatus")]
        public string OrderStatus { get; set; }

        [JsonProperty(PropertyName = "seller")]
        public string Seller { get; set; }

        [JsonProperty(PropertyName = "orderType")]
        public string OrderType{ get; set; }

        /// <summary>
        /// This is not nullable, so a response without gmtSell leaves DateTime.MinValue instead of
        /// null. GmtPickup behaves the same way.
        /// </summary>
        [JsonProperty(PropertyName = "gmtSell")]
        public DateTime GmtSell { get; set; }

        [JsonProperty(PropertyName = "gmtPickup")]
        public DateTime GmtPickup { get; set; }

        [JsonProperty(PropertyName = "payAmount")]
        public decimal PayAmount { get; set; }

        [JsonProperty(PropertyName = "pickupCode")]
        public string PickupCode { get; set; }

        [JsonProperty(PropertyName = "workstationName")]
        public string WorkstationName { get; set; }

        [JsonProperty(PropertyName = "pickupOperator")]
        public string PickupOperator { get; set; }

        /// <summary>
        /// This stays null when paymentList is absent from the JSON, so check it before iterating.
        /// GoodsList behaves the same way.
        /// </summary>
        [JsonProperty(PropertyName = "paymentList")]
        public List<PaymentWay> PaymentList { get; set; }

        [JsonProperty(PropertyName = "goodsList")]
        public List<Good> GoodsList { get; set; }

        /// <summary>
        /// One entry of goodsList. Because it is nested, outside code names it
        /// GetGoodsOrderInfoResponse.Good.
        /// </summary>
        public class Good
        {
            [JsonProperty(PropertyName = "thirdGoodsStatus")]
            public int ThirdGoodsStatus { get; set; }

            [JsonProperty(PropertyName = "itemCode")]
            public string ItemCode { get; set; }

            [JsonProperty(PropertyName = "itemName")]
            public string ItemName { get; set; }

            [JsonProperty(PropertyName = "categoryId")]
            public string CategoryId { get; set; }

            [JsonProperty(PropertyName = "categoryName")]
            public string CategoryName { get; set; }

            [JsonProperty(PropertyName = "itemPrice")]
            public decimal ItemPrice { get; set; }

            [JsonProperty(PropertyName = "itemTypeCode")]
            public string ItemTypeCode { get; set; }

            /// <summary>
            /// It uses the same JSON key, payAmount, as the order level but binds separately
            /// because it lives on the nested type.
            /// </summary>
            [JsonProperty(PropertyName = "payAmount")]
            public decimal PayAmount { get; set; }

            /// <summary>
            /// The JSON key has no Is prefix; the attribute maps memberCardDiscount onto this bool
            /// explicitly.
            /// </summary>
            [JsonProperty(PropertyName = "memberCardDiscount")]
            public bool IsMemberCardDiscount { get; set; }

            [JsonProperty(PropertyName = "itemStatus")]
            public string ItemStatus { get; set; }

            [JsonProperty(PropertyName = "pickupStatus")]
            public int PickupStatus { get; set; }

            [JsonProperty(PropertyName = "itemCount")]
            public int ItemCount { get; set; }

            /// <summary>
            /// Holds this item's components. It is null when packageItems is absent.
            /// </summary>
            [JsonProperty(PropertyName = "packageItems")]
            public List<Package> PackageItems { get; set; }

            /// <summary>
            /// A component of a package line item, nested two levels deep as
            /// GetGoodsOrderInfoResponse.Good.Package.
            /// </summary>
            public class Package
            {
                [JsonProperty(PropertyName = "groupId")]
                public string GroupId { get; set; }

                [JsonProperty(PropertyName = "groupName")]
                public string GroupName { get; set; }

                [JsonProperty(PropertyName = "itemType")]
                public string ItemType { get; set; }

                [JsonProperty(PropertyName = "itemCode")]
                public string ItemCode { get; set; }

                [JsonProperty(PropertyName = "extraMoney")]
                public decimal ExtraMoney { get; set; }

                [JsonProperty(PropertyName = "itemCount")]
                public int ItemCount { get; set; }

                [JsonProperty(PropertyName = "itemName")]
                public string ItemName { get; set; }
            }
        }
    }
}
