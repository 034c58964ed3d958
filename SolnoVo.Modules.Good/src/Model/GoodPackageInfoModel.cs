/*
 * Holds a package offer split into selection groups, each listing items, and enforces the
 * selection rules through events. Setting an item's IsChecked raises CheckEvent to its group. The
 * group unchecks every item with a different ItemCode, stops a required group from being emptied,
 * and for optional groups reports the new state to the package through NoRequiredItemCheck.
 * Handlers change other items with SetChecked, which skips CheckEvent, so one click never cascades
 * back into the handlers. Handlers are attached only when lists are assigned, so items and groups
 * must be in their lists before selections that should follow these rules are made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolnoVo.Contract.Models.Good;
using GalaSoft.MvvmLight;

namespace SolnoVo.Modules.Good.Model
{
    /// <summary>
    /// 套餐详情
    /// </summary>
    public class GoodPackageInfoModel
    {
        /// <summary>
        /// Backing field; assigning through PackageGroupInfoList also subscribes the package to
        /// each group's NoRequiredItemCheck.
        /// </summary>
        private List<PackageGroupInfo> _packageGroupInfoList;
        /// <summary>
        /// 套餐名
        /// </summary>
        public string PackageName
        {
            get;
            set;
        }
        /// <summary>
        /// 套餐编码
        /// </summary>
        public string PackageCode
        {
            get;
            set;
        }
        /// <summary>
        /// 套餐金额
        /// </summary>
        public decimal PackagePrice
        {
            get;
            set;
        }
        /// <summary>
        /// 会员标记
        /// </summary>
        public bool MemberFlag
        {
            get;
            set;
        }
        /// <summary>
        /// 组数据列表
        /// </summary>
        public List<PackageGroupInfo> PackageGroupInfoList
        {
            get { return _packageGroupInfoList; }
            set
            {
                _packageGroupInfoList = value;
                // A null list is stored without subscribing anything.
                if (_packageGroupInfoList != null)
                {
                    _packageGroupInfoList.ForEach(x =>
                        {
                            x.NoRequiredItemCheck += x_NoRequiredItemCheck;
                        });
                }
            }
        }

        /// <summary>
        /// 商品选择事件
        /// </summary>
        /// <param name="packagegroupinfo">商品选择所在的组</param>
        /// <param name="ischecked">商品是否被选择</param>
        void x_NoRequiredItemCheck(PackageGroupInfo packagegroupinfo, bool ischecked)
        {
            // Matches groups by GroupId, so every group sharing the sender's id is updated.
            PackageGroupInfoList.ForEach(x =>
            {
                if (x.GroupId == packagegroupinfo.GroupId)
                {
                    if (ischecked)
                    {
                        // When an optional group gets a check and none of its items is checked,
                        // its first item is checked. On the normal path the item that raised the
                        // event is already checked, so nothing changes.
                        PackageGroupInfo.GroupItemInfo checkedItem = x.GroupItemInfoList.FirstOrDefault(y => y.IsChecked);
                        if (checkedItem == null)
                        {
                            x.GroupItemInfoList.First().SetChecked(true);
                        }
                    }
                    else
                    {
                        // Clears every item in the group without raising CheckEvent.
                        x.GroupItemInfoList.ForEach(y => { y.SetChecked(false); });
                    }
                }
            });

        }

        /// <summary>
        /// 套餐的选择组详情
        /// </summary>
        public class PackageGroupInfo
        {
            /// <summary>
            /// A public delegate field rather than an event, invoked only for groups whose
            /// RequiredFlag is false.
            /// </summary>
            public delegate void NoRequiredItemCheckEvent(PackageGroupInfo packageGroupInfo, bool isChecked);
            public NoRequiredItemCheckEvent NoRequiredItemCheck;
            /// <summary>
            /// 排序
            /// </summary>
            public int SortNo
            {
                get;
                set;
            }
            /// <summary>
            /// 组Id
            /// </summary>
            public string GroupId
            {
                get;
                set;
            }
            /// <summary>
            /// 组名
            /// </summary>
            public string GroupName
            {
                get;
                set;
            }
            /// <summary>
            /// 选择数量
            /// </summary>
            public int RequiredNum
            {
                get;
                set;
            }
            /// <summary>
            /// 组基价格
            /// </summary>
            public decimal InitialPrice
            {
                get;
                set;
            }
            /// <summary>
            /// 组是否必选
            /// </summary>
            public bool RequiredFlag
            {
                get;
                set;
            }

            private List<GroupItemInfo> _groupItemInfoList;
            /// <summary>
            /// 详细商品列表
            /// </summary>
            public List<GroupItemInfo> GroupItemInfoList
            {
                get
                { return _groupItemInfoList; }
                set
                {
                    _groupItemInfoList = value;
                    if (_groupItemInfoList != null)
                    {
                        _groupItemInfoList.ForEach(x =>
                        {
                            // Removing before adding keeps a single subscription per item when the
                            // same item is assigned in a list again.
                            x.CheckEvent -= x_CheckEvent;
                            x.CheckEvent += x_CheckEvent;
                        });
                    }
                }
            }

            /// <summary>
            /// 商品选择操作
            /// </summary>
            void x_CheckEvent(object sender, EventArgs e)
            {

                // The sender is the GroupItemInfo whose IsChecked setter fired.
                GroupItemInfo groupItemInfo = (GroupItemInfo)sender;
                if (groupItemInfo != null)
                {
                    if (groupItemInfo.IsChecked)
                    {
                        GroupItemInfoList.ForEach(x =>
                        {
                            if (x.ItemCode != groupItemInfo.ItemCode)
                            {
                                // Items with the same ItemCode as the clicked one stay checked;
                                // SetChecked changes the others without raising their own
                                // CheckEvent.
                                x.SetChecked(false);
                            }
                        });
                    }
                    else
                    {
                        if (RequiredFlag)
                        {
                            // Example: in a required group with items A and B where only A is
                            // checked, unchecking A leaves a count of 0, so A is checked again and
                            // the group keeps one selection.
                            int checknum = GroupItemInfoList.Count(x => x.IsChecked);
                            if (checknum == 0)
                            {
                                groupItemInfo.SetChecked(true);
                            }
                        }
                    }
                    if (!RequiredFlag)
                    {
                        if (NoRequiredItemCheck != null)
                        {
                            // Sends the item's state after the group's own adjustments above.
                            NoRequiredItemCheck(this, groupItemInfo.IsChecked);
                        }
                    }
                }

            }

            /// <summary>
            /// 组详情商品
            /// </summary> 
            public class GroupItemInfo : ObservableObject
            {
                /// <summary>
                /// Raised by the IsChecked setter with null EventArgs, and only when the value
                /// changes.
                /// </summary>
                public event EventHandler CheckEvent;
                /// <summary>
                /// 商品是否被选中
                /// </summary>
                private bool _isChecked;
                public bool IsChecked
                {
                    get { return _isChecked; }
                    set
                    {
                        // Equal values are ignored, so assigning the same state again raises
                        // neither PropertyChanged nor CheckEvent.
                        if (_isChecked != value)
                        {
                            _isChecked = value;
                            this.RaisePropertyChanged(() => this.IsChecked);
                            if (CheckEvent != null)
                            {
                                CheckEvent(this, null);
                            }
                        }

                    }
                }

                /// <summary>
                /// Sets the state and notifies bindings even when the value is unchanged, but never
                /// raises CheckEvent. The group and package handlers use it to avoid re-entering
                /// themselves.
                /// </summary>
                public void SetChecked(bool ischecked)
                {
                    _isChecked = ischecked;
                    this.RaisePropertyChanged(() => this.IsChecked);
                }
                /// <summary>
                /// 商品类型
                /// </summary>
                public GoodsType ItemType
                {
                    get;
                    set;
                }
                /// <summary>
                /// 商品编码
                /// </summary>
                public string ItemCode
                {
                    get;
                    set;
                }
                /// <summary>
                /// 商品名
                /// </summary>
                public string ItemName
                {
                    get;
                    set;
                }
                /// <summary>
                /// 数量
                /// </summary>
                public int ItemQuantity
                {
                    get;
                    set;
                }

                /// <summary>
                /// 是否为默认选择（不可改变状态）
                /// </summary>
                private bool _defaultFlag;
                public bool DefaultFlag
                {
                    get { return _defaultFlag; }
                    set
                    {
                        _defaultFlag = value;
                        // Goes through the IsChecked setter, so a default item already placed in a
                        // group list runs the group rules; setting false also unchecks it.
                        IsChecked = _defaultFlag;
                    }
                }

                /// <summary>
                /// 额外金额
                /// </summary>
                public decimal ExtraMoney
                {
                    get;
                    set;
                }

                /// <summary>
                /// 负库存设置(见StockRule)
                /// </summary>
                public int IsNegativeStock { get; set; }

                /// <summary>
                /// These nullable quantities are passed as they are to StockRule.CanSale.
                /// </summary>
                public int? ItemSingleQuantity { get; set; }

                public int? ItemMaterialQuantity { get; set; }

                /// <summary>
                /// 库存是否允许选择
                /// </summary>
                public bool IsEnabled
                {
                    // Computed on every read from the current stock fields; no PropertyChanged is
                    // raised when those fields change.
                    get { return StockRule.CanSale(IsNegativeStock, ItemQuantity, ItemSingleQuantity, ItemMaterialQuantity); }
                }
            }
        }
    }
}
