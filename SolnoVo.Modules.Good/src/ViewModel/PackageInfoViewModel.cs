/*
 * Shows a package (set meal) for choosing its items, then turns the choice into one cart line.
 * QueryGoodPackageInfo loads the package through IDataService and expands each group into
 * RequiredNum copies. It preselects an item in every required group and sets IsCanConfirm, which
 * together with GoodPackageInfoModel enables ConfirmCommand. On confirm, the checked items are
 * merged into a ShoppingGoodsInfoModel. That model is either stored for the caller (point
 * redemption) or added to the pay module's cart, and the window is closed. Callers set
 * IsNegativeStock, ItemQuantity, IsPointRedeem and GoodsInfoModel before querying or confirming,
 * because those values are copied into the results.
 */
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Modules.Good.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace SolnoVo.Modules.Good.ViewModel
{
    /// <summary>
    /// 套餐信息参考
    /// </summary>
    public class PackageInfoViewModel : LantatoViewModelBase
    {
        public PackageInfoViewModel()
        {
        }

        /// <summary>
        /// A new RelayCommand is built on every read, and its CanExecute is OnCanConfirmCommand.
        /// The setters of IsCanConfirm and GoodPackageInfoModel call InvalidateRequerySuggested so
        /// bound buttons re-check it.
        /// </summary>
        public RelayCommand ConfirmCommand
        {
            get
            {
                return new RelayCommand(OnConfirmCommand, OnCanConfirmCommand);
            }
        }

        /// <summary>
        /// Starts true and is reset to true at the start of each QueryGoodPackageInfo call.
        /// </summary>
        private bool _isCanConfirm = true;

        private bool OnCanConfirmCommand()
        {
            // Confirming needs a loaded package and an enabled item selectable in every required
            // group.
            return (GoodPackageInfoModel != null && IsCanConfirm);
        }

        /// <summary>
        /// Builds a cart line of type P for the whole package, with one sub-entry per distinct
        /// checked item within each GroupId.
        /// </summary>
        private void OnConfirmCommand()
        {
            var model = new ShoppingGoodsInfoModel();
            model.ItemCode = this.GoodPackageInfoModel.PackageCode;
            model.ItemPrice = this.GoodPackageInfoModel.PackagePrice;
            model.ItemQuantity = this.ItemQuantity;
            model.ItemName = this.GoodPackageInfoModel.PackageName;
            model.ItemType = Contract.Models.Good.GoodsType.P;
            model.MemberFlag = this.GoodPackageInfoModel.MemberFlag;
            List<ShoppingGoodsInfoModel.GoodPackageInfo> goodPackageInfos = new List<ShoppingGoodsInfoModel.GoodPackageInfo>();
            this.GoodPackageInfoModel.PackageGroupInfoList.ForEach(x =>
                {
                    x.GroupItemInfoList.ForEach(y =>
                    {
                        if (y.IsChecked)
                        {
                            // Copies of a group share a GroupId, so the same item checked in
                            // several copies merges into one entry. For example, with RequiredNum
                            // 2 and item A checked in both copies, the result is one entry with
                            // ItemQuantity 2, keeping the SortNo of the first copy where A was
                            // checked.
                            var existingPackageInfo = goodPackageInfos.FirstOrDefault(m => m.GroupId == x.GroupId && m.ItemCode == y.ItemCode);
                            if (existingPackageInfo != null)
                            {
                                existingPackageInfo.ItemQuantity += 1;
                            }
                            else
                            {
                                goodPackageInfos.Add(new ShoppingGoodsInfoModel.GoodPackageInfo
                                {
                                    ItemCode = y.ItemCode,
                                    ItemType = y.ItemType,
                                    ExtraMoney = y.ExtraMoney,
                                    ItemQuantity = 1,
                                    ItemName = y.ItemName,
                                    GroupId = x.GroupId,
                                    GroupName = x.GroupName,
                                    RequiredFlag = x.RequiredFlag,
                                    InitialPrice = x.InitialPrice,
                                    SortNo = x.SortNo
                                });
                            }
                        }
                    });
                });
            model.GoodPackageInfoList = goodPackageInfos;
            // Stays null when no GoodsInfoModel was supplied.
            model.CategoryId = this.GoodsInfoModel?.CategoryId;
            // In point redemption the model is only kept on ShoppingGoodsInfoModel for the opener
            // to read; otherwise it goes straight into the pay module's cart.
            if (this.IsPointRedeem)
            {
                ShoppingGoodsInfoModel = model;
            }
            else
            {
                Container.GetExportedValue<IPayModule>().AddGood(model);
            }

            this.CloseWindow();
        }

        /// <summary>
        /// Written only on the point-redeem path of OnConfirmCommand.
        /// </summary>
        public ShoppingGoodsInfoModel ShoppingGoodsInfoModel
        {
            get;
            set;
        }

        public bool IsPointRedeem
        {
            get;
            set;
        }

        /// <summary>
        /// Raises no change notification; its value is copied into the cart line's ItemQuantity on
        /// confirm.
        /// </summary>
        private int _itemQuantity;
        public int ItemQuantity
        {
            get
            {
                return _itemQuantity;
            }
            set
            {
                _itemQuantity = value;
            }
        }

        public GoodsInfoModel GoodsInfoModel { get; set; }

        /// <summary>
        /// Copied onto every group item built by QueryGoodPackageInfo.
        /// </summary>
        public int IsNegativeStock { get; set; }

        /// <summary>
        /// Returns false when the package needed no choice and was confirmed at once; returns true
        /// when the user must choose.
        /// </summary>
        public bool QueryGoodPackageInfo(string itemCode)
        {
            var model = Container.GetExportedValue<IDataService>().GetPackageInfo(itemCode);
            List<GoodPackageInfoModel.PackageGroupInfo> groupList = new List<GoodPackageInfoModel.PackageGroupInfo>();
            if (model.PackageGroupInfoList != null)
            {
                // Required groups come first, because OrderByDescending on a bool puts true first.
                var listGroup = model.PackageGroupInfoList.OrderByDescending(x => x.RequiredFlag).ToList();
                listGroup.ForEach(x =>
                {
                    // Each group is repeated once per required pick, with SortNo set to the copy
                    // index. RequiredNum 3 gives three groups with SortNo 0, 1 and 2, and
                    // RequiredNum 0 gives none.
                    for (int i = 0; i < x.RequiredNum; i++)
                    {
                        List<GoodPackageInfoModel.PackageGroupInfo.GroupItemInfo> groupItemList = new List<GoodPackageInfoModel.PackageGroupInfo.GroupItemInfo>();
                        // Stays empty when the group has no item list, so that copy has no items;
                        // default items are sorted to the front.
                        List<PackageInfoModel.PackageGroupInfo.GroupItemInfo> listGroupItem = new List<PackageInfoModel.PackageGroupInfo.GroupItemInfo>();
                        if (x.GroupItemInfoList != null)
                            listGroupItem = x.GroupItemInfoList.OrderByDescending(m => m.DefaultFlag).ToList();
                        listGroupItem.ForEach(y =>
                        {
                            // Each copy gets its own item objects, so checking an item in one copy
                            // does not check it in another.
                            groupItemList.Add(new GoodPackageInfoModel.PackageGroupInfo.GroupItemInfo
                            {
                                ExtraMoney = y.ExtraMoney,
                                ItemCode = y.ItemCode,
                                ItemName = y.ItemName,
                                ItemQuantity = y.ItemQuantity,
                                ItemType = y.ItemType,
                                IsNegativeStock = this.IsNegativeStock,
                                DefaultFlag = (x.RequiredFlag && y.DefaultFlag),
                                ItemSingleQuantity = y.ItemSingleQuantity,
                                ItemMaterialQuantity = y.ItemMaterialQuantity
                            });
                        });
                        groupList.Add(new GoodPackageInfoModel.PackageGroupInfo
                        {
                            GroupId = x.GroupId,
                            GroupItemInfoList = groupItemList,
                            GroupName = x.GroupName,
                            InitialPrice = x.InitialPrice,
                            RequiredFlag = x.RequiredFlag,
                            RequiredNum = x.RequiredNum,
                            SortNo = i
                        });
                    }
                });
            }
            // Re-evaluated from scratch for the newly loaded package.
            IsCanConfirm = true;
            groupList.ForEach(x =>
                {
                    if (x.RequiredFlag)
                    {
                        // In each required group the first enabled default item is checked.
                        // Failing that, the first enabled item is checked. If none is enabled,
                        // confirming is blocked. The return leaves only this group's lambda.
                        var defaultItem = x.GroupItemInfoList.FirstOrDefault(y => y.DefaultFlag && y.IsEnabled);
                        if (defaultItem != null)
                        {
                            defaultItem.IsChecked = true;
                            return;
                        }
                        defaultItem = x.GroupItemInfoList.FirstOrDefault(y => y.IsEnabled);
                        if (defaultItem != null)
                        {
                            defaultItem.IsChecked = true;
                        }
                        else
                        {
                            IsCanConfirm = false;
                        }
                    }
                });
            // Assigned after the preselection so the view receives the groups with their checks
            // already set.
            GoodPackageInfoModel = new GoodPackageInfoModel
            {
                PackageCode = model.PackageCode,
                PackageName = model.PackageName,
                PackagePrice = model.PackagePrice,
                PackageGroupInfoList = groupList,
                MemberFlag = model.MemberFlag
            };
            if (IsCanConfirm)
            {
                // True only when every group is required and has exactly one item, which the loop
                // above has already checked. An empty group list also gives true, because All is
                // true on an empty sequence.
                var nothingToChoose = groupList.All(x => x.RequiredFlag && x.GroupItemInfoList.Count == 1);
                if (nothingToChoose)
                {
                    // Runs the confirm on the UI thread and waits for it, which builds the cart
                    // line and closes the window before returning.
                    DispatcherHelper.UIDispatcher.Invoke(new Action(() => { this.ConfirmCommand.Execute(null); }));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The setter is guarded so repeated equal values raise nothing. It invalidates commands on
        /// the UI dispatcher because it can be set outside the UI thread.
        /// </summary>
        public bool IsCanConfirm
        {
            get
            {
                return _isCanConfirm;
            }
            set
            {
                if (_isCanConfirm != value)
                {
                    _isCanConfirm = value;
                    this.RaisePropertyChanged(() => this.IsCanConfirm);
                    DispatcherHelper.UIDispatcher.Invoke(new Action(CommandManager.InvalidateRequerySuggested));
                }
            }
        }

        private GoodPackageInfoModel _goodPackageInfoModel;
        /// <summary>
        /// Compared by reference, so a newly built model always notifies and refreshes
        /// ConfirmCommand.
        /// </summary>
        public GoodPackageInfoModel GoodPackageInfoModel
        {
            get
            {
                return _goodPackageInfoModel;
            }
            set
            {
                if (_goodPackageInfoModel != value)
                {
                    _goodPackageInfoModel = value;
                    this.RaisePropertyChanged(() => this.GoodPackageInfoModel);
                    DispatcherHelper.UIDispatcher.Invoke(new Action(CommandManager.InvalidateRequerySuggested));
                }
            }
        }
    }
}
