/*
 * Drives the goods-selection screen: loads goods categories on a background task, puts a hot-sale
 * category with id "0" first if the data service lacks one, sorts them by CategoryOrder, selects
 * the first and loads its goods. Each later category change reloads goods on another background
 * task; those tasks run one at a time under _loadLock, and a counter under _busyLock keeps IsBusy
 * set until the last one ends. Choosing a package opens the package dialog, while choosing any
 * other good sends a one-unit cart entry to the pay module. The sale and order mode flags push the
 * matching mode to the pay module when set to true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolnoVo.Infrastructure.LantatoViewModel;
using SolnoVo.Contract.Models.Good;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Windows;
using SolnoVo.Contract.Interface.DataService;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.CustomException;
using SolnoVo.Infrastructure.Controls;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Modules.Good.View;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.Good.ViewModel
{
    public class GoodViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Each flag is stored on its own; neither setter changes the other.
        /// </summary>
        bool _isSaleMode;
        bool _isOrderMode;

        List<GoodsCategaryModel> _goodsCategaryList;

        List<GoodsInfoModel> _goodsInfoModelList;
        GoodsCategaryModel _selectedGoodsCategary;

        bool _isShowWorkStationTip;

        /// <summary>
        /// _loadLock makes goods reloads run one after another, so only one fetch and assignment of
        /// GoodsInfoModelList runs at a time; _busyLock guards _pendingLoads together with IsBusy.
        /// </summary>
        readonly object _loadLock = new object();
        readonly object _busyLock = new object();
        /// <summary>
        /// Counts reload tasks started by the SelectedGoodsCategary setter that have not finished.
        /// With two quick selections it goes to 2; when the first ends it drops to 1 and IsBusy
        /// stays true; when the second ends it reaches 0 and IsBusy clears.
        /// </summary>
        int _pendingLoads;

        public GoodViewModel()
        {
            // _isSaleMode starts false, so this runs the setter's change branch and sets the pay
            // module to SaleMode while the view model is being built.
            this.IsSaleMode = true;
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void IntiData()
        {
            // Set before the task starts; the finally block clears it on every exit, including the
            // early return when no workstation is configured.
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var workstation = Container.GetExportedValue<IDataService>().GetCurrentWorkstationModel();
                    // Without a workstation Id the categories and goods are not loaded, and the
                    // lists keep whatever they held before.
                    if (workstation == null || string.IsNullOrWhiteSpace(workstation.Id))
                    {
                        this.IsShowWorkStationTip = true;
                        return;
                    }
                    var goodsCategaryList = Container.GetExportedValue<IDataService>().GetGoodsCategory();
                    //热卖分类
                    if (!goodsCategaryList.Exists(x => x.CategoryId == "0"))
                    {
                        // SelectedGoodsCategaryChanged treats id "0" as the hot-sale list, so this
                        // entry loads goods from GetHotSaleGoodsList instead of GetGoodsList.
                        goodsCategaryList.Insert(0, new GoodsCategaryModel()
                        {
                            CategoryId = "0",
                            CategoryName = ResourceHelper.ToResourceString("热卖商品"),
                            CategoryOrder = 0
                        });
                    }

                    // OrderBy is stable, so the inserted entry at index 0 stays ahead of any other
                    // category with CategoryOrder 0.
                    this.GoodsCategaryList = goodsCategaryList.OrderBy(x => x.CategoryOrder).ToList();
                    // Writing the field directly and raising the change by hand skips the setter,
                    // which would start a second background reload; the first category's goods are
                    // loaded on this thread in the next step, while IsBusy is still true.
                    this._selectedGoodsCategary = this.GoodsCategaryList.FirstOrDefault();
                    this.RaisePropertyChanged(() => this.SelectedGoodsCategary);

                    this.SelectedGoodsCategaryChanged(this._selectedGoodsCategary);
                }
                catch (ApiException api)
                {
                    // API errors are only shown; other exceptions below are shown and also written
                    // to the error log.
                    LantatoDialog.ShowApiMessage(api);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowMessage(ex.Message, "", MessageBoxButton.OK);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }


        public ICommand QueryGoodInfoCommand
        {
            get
            {
                return new RelayCommand(OnQueryGoodInfoCommand);
            }
        }

        public ICommand SelectedGoodInfoCommand
        {
            get
            {
                // The command parameter is the GoodsInfoModel the user picked.
                return new RelayCommand<GoodsInfoModel>(OnSelectedGoodInfoCommand);
            }
        }

        /// <summary>
        /// 商品选中
        /// </summary>
        /// <param name="goodsInfoModel"></param>
        void OnSelectedGoodInfoCommand(GoodsInfoModel goodsInfoModel)
        {
            //是套餐
            if (goodsInfoModel.ItemType == Contract.Models.Good.GoodsType.Package)
            {
                // QueryGoodPackageInfo returns as soon as its background load starts, so the
                // dialog opens at once and fills when the data arrives.
                PackageInfoViewModel packageVM = new PackageInfoViewModel();
                packageVM.QueryGoodPackageInfo(goodsInfoModel.ItemCode);
                var packageView = new PackageInfoView()
                {
                    DataContext = packageVM
                };

                packageView.ShowStandardDialog();
            }
            //不是套餐
            else
            {
                ShoppingGoodsInfoModel shoppingGoodsInfoModel = new ShoppingGoodsInfoModel();
                shoppingGoodsInfoModel.ItemQuantity = goodsInfoModel.ItemQuantity;
                shoppingGoodsInfoModel.ItemCode = goodsInfoModel.ItemCode;
                shoppingGoodsInfoModel.ItemName = goodsInfoModel.ItemName;
                shoppingGoodsInfoModel.ItemPrice = goodsInfoModel.ItemPrice;
                shoppingGoodsInfoModel.ItemType = goodsInfoModel.ItemType;
                shoppingGoodsInfoModel.MemberFlag = goodsInfoModel.MemberFlag;
                // Each selection adds one unit to the pay module, whatever quantity the source
                // model carried.
                shoppingGoodsInfoModel.ItemQuantity = 1;
                Container.GetExportedValue<Contract.Interface.Modules.IPayModule>().AddGood(shoppingGoodsInfoModel);
            }
        }

        void OnQueryGoodInfoCommand()
        {
            var queryView = new QueryGoodView();
            var queryVM = new QueryGoodViewModel();
            queryView.DataContext = queryVM;
            // ConfirmGoodsInfoModel is read after ShowStandardDialog returns; a chosen good then
            // takes the same path as a direct pick, including the package dialog for packages.
            queryView.ShowStandardDialog();
            if (queryVM.ConfirmGoodsInfoModel != null)
            {
                this.OnSelectedGoodInfoCommand(queryVM.ConfirmGoodsInfoModel);
            }
        }

        /// <summary>
        /// 是否显示工作站提示信息
        /// </summary>
        public bool IsShowWorkStationTip
        {
            get { return _isShowWorkStationTip; }
            set
            {
                // PropertyChanged is raised only when the value really changes.
                if (_isShowWorkStationTip != value)
                {
                    _isShowWorkStationTip = value;
                    this.RaisePropertyChanged(() => this.IsShowWorkStationTip);
                }
            }
        }

        /// <summary>
        /// 选中商品类别
        /// </summary>
        public GoodsCategaryModel SelectedGoodsCategary
        {
            set
            {
                // This compares references, so selecting the same category instance again starts
                // no reload.
                if (_selectedGoodsCategary != value)
                {
                    _selectedGoodsCategary = value;
                    this.RaisePropertyChanged(() => this.SelectedGoodsCategary);

                    // IsBusy is cleared once the last pending reload ends; errors are handled inside
                    // SelectedGoodsCategaryChanged, so it does not stay stuck when a load fails.
                    lock (_busyLock)
                    {
                        // The counter goes up and IsBusy is set on the calling thread, before the
                        // task is queued, so the busy state shows at once.
                        _pendingLoads++;
                        IsBusy = true;
                    }
                    //绑定按商品类别
                    Task.Factory.StartNew(() =>
                    {
                        lock (_loadLock)
                        {
                            // This reads the selection current when the lock is taken, not the one
                            // set here, so a task that waited behind another loads whichever
                            // category is selected by then.
                            SelectedGoodsCategaryChanged(SelectedGoodsCategary);
                        }
                        lock (_busyLock)
                        {
                            if (--_pendingLoads == 0)
                                IsBusy = false;
                        }
                    });
                }
            }
            get
            {
                return _selectedGoodsCategary;
            }
        }

        /// <summary>
        /// 是否是销售模式
        /// </summary>
        public bool IsSaleMode
        {
            set
            {
                if (_isSaleMode != value)
                {
                    _isSaleMode = value;
                    this.RaisePropertyChanged(() => this.IsSaleMode);
                    // Only a change to true reaches the pay module; setting false just updates the
                    // flag.
                    if (value)
                    {
                        Container.GetExportedValue<Contract.Interface.Modules.IPayModule>().SetSaleGoodMode(SaleGoodMode.SaleMode);
                    }
                }
            }
            get
            {
                return _isSaleMode;
            }
        }

        /// <summary>
        /// 是否是点单模式
        /// </summary>
        public bool IsOrderMode
        {
            set
            {
                if (_isOrderMode != value)
                {
                    _isOrderMode = value;
                    this.RaisePropertyChanged(() => this.IsOrderMode);

                    // As with IsSaleMode, only a change to true tells the pay module to switch to
                    // OrderMode.
                    if (value)
                    {
                        Container.GetExportedValue<Contract.Interface.Modules.IPayModule>().SetSaleGoodMode(SaleGoodMode.OrderMode);
                    }
                }
            }
            get
            {
                return _isOrderMode;
            }
        }

        /// <summary>
        /// 商品类别列表
        /// </summary>
        public List<GoodsCategaryModel> GoodsCategaryList
        {
            set
            {
                // This compares references, so assigning a new list always notifies, even if its
                // contents are the same.
                if (_goodsCategaryList != value)
                {
                    _goodsCategaryList = value;
                    this.RaisePropertyChanged(() => this.GoodsCategaryList);
                }
            }
            get { return _goodsCategaryList; }
        }

        /// <summary>
        /// 商品集合
        /// </summary>
        public List<GoodsInfoModel> GoodsInfoModelList
        {
            set
            {
                if (_goodsInfoModelList != value)
                {
                    _goodsInfoModelList = value;
                    this.RaisePropertyChanged(() => this.GoodsInfoModelList);
                }
            }
            get { return _goodsInfoModelList; }
        }

        #region Methods

        /// <summary>
        /// 选中商品类别
        /// </summary>
        public void SelectedGoodsCategaryChanged(GoodsCategaryModel goodsCategaryModel)
        {
            // A null category does nothing and leaves the current goods list in place.
            if (goodsCategaryModel == null)
                return;

            try
            {
                // Id "0" is the hot-sale category that IntiData inserts when the service has none.
                if (goodsCategaryModel.CategoryId == "0")
                {
                    //查询
                    this.GoodsInfoModelList = Container.GetExportedValue<IDataService>().GetHotSaleGoodsList().OrderBy(x => x.SortNo).ToList();
                }
                else
                {
                    //查询
                    this.GoodsInfoModelList = Container.GetExportedValue<IDataService>().GetGoodsList(goodsCategaryModel.CategoryId).OrderBy(x => x.SortNo).ToList();
                }
            }
            catch (ApiException api)
            {
                // When loading fails, GoodsInfoModelList keeps the goods of the previously loaded
                // category.
                LantatoDialog.ShowApiMessage(api);
            }
            catch (Exception ex)
            {
                LantatoDialog.ShowMessage(ex.Message, "", MessageBoxButton.OK);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
            }
        }

        #endregion
    }
}
