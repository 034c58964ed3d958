/*
 * View model for one goods order, built on MvvmLight's ViewModelBase so the UI can bind to it.
 * OrderStatus builds its text on each read from Status and the first good's PickupStatus, through
 * ResourceHelper. Assigning to it only raises a change notification, so bound views re-read that
 * computed text. DisplayGmtPickup formats the pickup time, or gives empty text when it is unset.
 * The nested Good and Package classes describe the order lines and their package parts.
 */
namespace SolnoVo.Contract.Models.Good
{
    using SolnoVo.Contract.Models.Pay;
    using SolnoVo.Infrastructure.Assist;
    using SolnoVo.Infrastructure.Helper;
    using GalaSoft.MvvmLight;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class GoodOrderInfoModel : ViewModelBase
    {
        private string _orderStatus;

        public string OrderId { get; set; }
        public string ChannelType { get; set; }
        /// <summary>
        /// Status drives the OrderStatus text, but setting Status raises no notification by itself.
        /// </summary>
        public OrderStatus Status { get; set; }
        public string OrderStatus
        {
            get
            {
                string statusText = string.Empty;
                // Only ORDER_SUCCESS is refined by the pickup state. Every other status is looked
                // up by its enum name.
                if (this.Status == Models.Pay.OrderStatus.ORDER_SUCCESS)
                {
                    // A null or empty GoodsList falls back to the Status name, the same as any
                    // other status.
                    if (this.GoodsList != null && this.GoodsList.Count > 0)
                    {
                        // Only the first good is checked.
                        if (this.GoodsList.First().PickupStatus == (int)EnumOrderGoodsState.TAKE_GOODS_SUCCESS)
                        {
                            // Example: Status ORDER_SUCCESS with a first good whose PickupStatus
                            // equals (int)TAKE_GOODS_SUCCESS gives the resource text for
                            // "TAKE_GOODS_SUCCESS".
                            statusText = ResourceHelper.ToResourceString(EnumOrderGoodsState.TAKE_GOODS_SUCCESS.ToString());
                        }
                        else
                        {
                            // Any other PickupStatus value on the first good shows the LOCKED
                            // text.
                            statusText = ResourceHelper.ToResourceString(EnumOrderGoodsState.LOCKED.ToString());
                        }
                    }
                    else
                    {
                        statusText = ResourceHelper.ToResourceString(this.Status.ToString());
                    }
                }
                else
                {
                    statusText = ResourceHelper.ToResourceString(this.Status.ToString());
                }

                return statusText;
            }
            set
            {
                this._orderStatus = value;
                // The notification makes bindings call the getter again, which recomputes from
                // Status and GoodsList and not from the assigned value.
                this.RaisePropertyChanged(() => this.OrderStatus);
            }
        }
        public SaleGoodMode OrderType { get; set; }
        public string Seller { get; set; }
        public DateTime GmtSell { get; set; }
        public DateTime GmtPickup { get; set; }
        public string DisplayGmtPickup
        {
            get
            {
                // default(DateTime) marks an unset pickup time, which is shown as empty text.
                if (this.GmtPickup != default(DateTime))
                {
                    // Uses a 24-hour clock and leaves out seconds.
                    return this.GmtPickup.ToString("yyyy-MM-dd HH:mm");
                }
                return "";
            }
        }
        public string PickupCode { get; set; }
        public string WorkstationName { get; set; }
        public string PickupOperator { get; set; }
        public decimal PayAmount { get; set; }
        public decimal CashReality { get; set; }
        public decimal CashOddChange { get; set; }
        public List<Good> GoodsList { get; set; }
        public List<PaymentWayModel> PaymentList { get; set; }

        /// <summary>
        /// One order line. Packages holds grouped items with their extra money and count.
        /// </summary>
        public class Good
        {
            public int ThirdGoodsStatus { get; set; }
            public string ItemCode { get; set; }
            public string ItemName { get; set; }
            public string CategoryId { get; set; }
            public string CategoryName { get; set; }
            public GoodsStatus GoodsStatus { get; set; }
            public decimal ItemPrice { get; set; }
            public GoodsType ItemType { get; set; }
            public decimal PayAmount { get; set; }
            public bool IsMemberCardDiscount { get; set; }
            /// <summary>
            /// Compared as an int against EnumOrderGoodsState in OrderStatus, so it has to hold
            /// that enum's numeric values.
            /// </summary>
            public int PickupStatus { get; set; }
            public int ItemCount { get; set; }
            public List<Package> Packages { get; set; }

            public class Package
            {
                public string GroupId { get; set; }
                public string GroupName { get; set; }
                public GoodsType ItemType { get; set; }
                public string ItemCode { get; set; }
                public decimal ExtraMoney { get; set; }
                public int Count { get; set; }
                public string ItemName { get; set; }
            }
        }
    }
}
