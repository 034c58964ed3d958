/*
 * Loads one package definition on a background task, splits each group into RequiredNum
 * single-choice copies with required groups first, and exposes the result for the user to check
 * items. Confirming builds a package cart entry whose sub-items are the checked items, merged per
 * group and item code, hands it to the pay module and closes the window. Assigning
 * GoodPackageInfoModel asks WPF on the UI thread to recheck command states, which enables Confirm
 * once the load finishes.
 */
using SolnoVo.Infrastructure.LantatoViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using SolnoVo.Modules.Good.Model;
using GalaSoft.MvvmLight.CommandWpf;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Contract.CustomException;
using System.Windows;
using System.Windows.Input;
using SolnoVo.Contract.Interface.LogService;
using System.Threading.Tasks;
using SolnoVo.Contract.Models.Good;

namespace SolnoVo.Modules.Good.ViewModel
{
    public class PackageInfoViewModel : LantatoViewModelBase
    {
        GoodPackageInfoModel _goodPackageInfoModel;
        GoodsInfoModel _goodsInfoModel;

        public PackageInfoViewModel()
        {
        }

        public RelayCommand ConfirmCommand
        {
            get
            {
                // OnCanConfirmCommand decides whether Confirm is enabled.
                return new RelayCommand(OnConfirmCommand, OnCanConfirmCommand);
            }
        }

        bool OnCanConfirmCommand()
        {
            // The model is null until QueryGoodPackageInfo succeeds, so Confirm stays disabled
            // while loading and after a failed load.
            bool can = this.GoodPackageInfoModel != null;
            return can;
        }


        /// <summary>
        /// 确定选择套餐商品
        /// </summary>
        void OnConfirmCommand()
        {
            ShoppingGoodsInfoModel shoppingGoodsInfoModel = new ShoppingGoodsInfoModel();
            shoppingGoodsInfoModel.ItemCode = this.GoodPackageInfoModel.PackageCode;
            shoppingGoodsInfoModel.ItemPrice = this.GoodPackageInfoModel.PackagePrice;
            shoppingGoodsInfoModel.ItemQuantity = 1;
            shoppingGoodsInfoModel.ItemName = this.GoodPackageInfoModel.PackageName;
            shoppingGoodsInfoModel.ItemType = Contract.Models.Good.GoodsType.Package;
            shoppingGoodsInfoModel.MemberFlag = this.GoodPackageInfoModel.MemberFlag;

            //添加选中套餐的选中商品
            List<ShoppingGoodsInfoModel.GoodPackageInfo> goodPackageInfos = new List<ShoppingGoodsInfoModel.GoodPackageInfo>();
            // Each expanded group copy and each of its items is visited; only checked items become
            // sub-items.
            this.GoodPackageInfoModel.PackageGroupInfoList.ForEach(x =>
            {
                x.GroupItemInfoList.ForEach(y =>
                {
                    if (y.IsChecked)
                    {
                        // Copies of one group share a GroupId, so the same item checked in two
                        // copies merges into one entry. For example, with RequiredNum 2 and item X
                        // checked in both copies, one entry with ItemQuantity 2 results.
                        var goodPackage = goodPackageInfos.FirstOrDefault(m => m.GroupId == x.GroupId && m.ItemCode == y.ItemCode);
                        if (goodPackage != null)
                        {
                            goodPackage.ItemQuantity = goodPackage.ItemQuantity + 1;
                        }
                        else
                        {
                            // Group fields come from the first copy where the item was checked;
                            // its SortNo is the copy index set in QueryGoodPackageInfo, not the
                            // group's original SortNo.
                            goodPackageInfos.Add(new ShoppingGoodsInfoModel.GoodPackageInfo()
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

            //赋值
            shoppingGoodsInfoModel.GoodPackageInfoList = goodPackageInfos;

            //去结账
            Container.GetExportedValue<Contract.Interface.Modules.IPayModule>().AddGood(shoppingGoodsInfoModel);
            // The window closes only after the entry has been handed to the pay module.
            CloseWindow();
        }

        public void QueryGoodPackageInfo(string itemCode)
        {
            IsBusy = true;
            //查询数据
            Task.Factory.StartNew(() =>
            {
                try
                {
                    //获取套餐
                    var goodPackage = Container.GetExportedValue<IDataService>().GetPackageInfo(itemCode);

                    List<GoodPackageInfoModel.PackageGroupInfo> packageGroupInfoList = new List<GoodPackageInfoModel.PackageGroupInfo>();

                    // A package with no group list still loads, with an empty group list, so
                    // Confirm adds it with no sub-items.
                    if (goodPackage.PackageGroupInfoList != null)
                    {
                        // OrderByDescending on the flag puts required groups ahead of optional
                        // ones, and the stable sort keeps the service order inside each set.
                        goodPackage.PackageGroupInfoList.ToList().OrderByDescending(x => x.RequiredFlag).ToList().ForEach(x =>
                        {
                            // A group with RequiredNum 3 becomes three copies with SortNo 0, 1 and
                            // 2, each needing one choice; with RequiredNum 0 or less the group is
                            // left out.
                            for (int i = 0; i < x.RequiredNum; i++)
                            {
                                // Each copy gets new item objects, so checking an item in one copy
                                // does not check it in another.
                                List<GoodPackageInfoModel.PackageGroupInfo.GroupItemInfo> itemInfos = new List<GoodPackageInfoModel.PackageGroupInfo.GroupItemInfo>();

                                if (x.GroupItemInfoList != null)
                                {
                                    x.GroupItemInfoList.ForEach(y =>
                                    {
                                        itemInfos.Add(new GoodPackageInfoModel.PackageGroupInfo.GroupItemInfo()
                                        {
                                            DefaultFlag = x.RequiredFlag && y.DefaultFlag,
                                            ExtraMoney = y.ExtraMoney,
                                            ItemCode = y.ItemCode,
                                            ItemName = y.ItemName,
                                            ItemQuantity = y.ItemQuantity,
                                            ItemType = y.ItemType
                                        });
                                    });
                                }

                                // Each copy requires exactly one pick, and SortNo records its
                                // position among the copies of its group.
                                packageGroupInfoList.Add(new GoodPackageInfoModel.PackageGroupInfo()
                                {
                                    GroupId = x.GroupId,
                                    GroupItemInfoList = itemInfos,
                                    GroupName = x.GroupName,
                                    InitialPrice = x.InitialPrice,
                                    RequiredFlag = x.RequiredFlag,
                                    RequiredNum = 1,
                                    SortNo = i
                                });

                            }
                        });
                    }



                    //装载数据
                    this.GoodPackageInfoModel = new GoodPackageInfoModel()
                    {
                        PackageCode = goodPackage.PackageCode,
                        PackageName = goodPackage.PackageName,
                        PackagePrice = goodPackage.PackagePrice,
                        PackageGroupInfoList = packageGroupInfoList,
                        MemberFlag = goodPackage.MemberFlag
                    };

                }
                catch (ApiException api)
                {
                    // After an error GoodPackageInfoModel stays null and the dialog remains empty.
                    LantatoDialog.ShowApiMessage(api);
                }
                catch (Exception ex)
                {

                    LantatoDialog.ShowMessage(ex.Message.ToString(), "", MessageBoxButton.OK);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });

        }

        public GoodPackageInfoModel GoodPackageInfoModel
        {
            set
            {
                if (_goodPackageInfoModel != value)
                {
                    _goodPackageInfoModel = value;
                    this.RaisePropertyChanged(() => this.GoodPackageInfoModel);

                    // The setter runs on the loading task's thread, so the requery is sent to the
                    // UI dispatcher with Invoke, which waits until the UI thread has run it.
                    GalaSoft.MvvmLight.Threading.DispatcherHelper.UIDispatcher.Invoke(new Action(CommandManager.InvalidateRequerySuggested));
                }
            }
            get { return _goodPackageInfoModel; }
        }

    }
}
