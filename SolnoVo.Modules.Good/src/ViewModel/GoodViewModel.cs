/*
 * Drives a goods panel: it loads item categories and their goods through IDataService, lets the
 * user search goods by one chosen field, and hands each picked item to IPayModule as a cart line.
 * Package items go through a package dialog instead. The constructor does nothing, so IntiData
 * must run first. It fills the query types, checks the workstation and the user's rights, picks
 * sale or order mode, and only then calls RefleshGoods. Loading and searching run on worker tasks
 * that toggle IsBusy. Dialogs and windows are marshalled to the UI dispatcher. The zero-stock code
 * in IsNegativeStock is shared with the stock converter and with every dialog view model this
 * class creates.
 */
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Modules.Good.Converter;
using SolnoVo.Modules.Good.View;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;

namespace SolnoVo.Modules.Good.ViewModel
{
    public class GoodViewModel : LantatoViewModelBase
    {
        #region Variable
        /// <summary>
        /// Mode flags. IntiData sets at most one of them to true. Their setters tell the pay module
        /// which mode is active.
        /// </summary>
        private bool _isSaleMode;
        private bool _isOrderMode;
        private List<GoodsCategaryModel> _goodsCategaryList;
        private List<GoodsInfoModel> _goodsInfoModelList;

        private GoodsCategaryModel _selectedGoodsCategary;
        /// <summary>
        /// Held around each category load that the SelectedGoodsCategary setter starts, so two such
        /// loads never write GoodsInfoModelList at the same time.
        /// </summary>
        readonly object _loadLock = new object();
        /// <summary>
        /// Guards _pendingLoads and the IsBusy change that goes with it, so the count and the busy
        /// flag are updated together.
        /// </summary>
        readonly object _busyLock = new object();
        /// <summary>
        /// Number of category loads started by the setter and not yet finished. For two quick
        /// category changes the count goes 0→1→2, and IsBusy stays true until the second one ends
        /// and it returns to 0.
        /// </summary>
        int _pendingLoads;

        private bool _isShowWorkStationTip;
        /// <summary>
        /// Raw zero-stock code (0–3) computed in RefleshGoods. The IsNegativeStock getter may
        /// report a different value outside sale mode.
        /// </summary>
        private int _isNegativeStock;

        private bool _isSaleModeEnable;
        private bool _isOrderModeEnable;
        private bool _isShowUserRightTip;

        /// <summary>
        /// Search options and text for the query command. The Key of the selected entry decides
        /// which GetGoodsList argument receives the text.
        /// </summary>
        private List<KeyValueModel> _queryTypeList;
        private KeyValueModel _selectedQueryType;
        private string _quertText;
        /// <summary>
        /// Set once in IntiData from the pay module's modified-ticket count.
        /// </summary>
        private bool _isModifyTicketPriceTip;
        #endregion

        #region Construct

        /// <summary>
        /// Kept empty: all loading happens in IntiData, which the owner must call before the view
        /// is used.
        /// </summary>
        public GoodViewModel()
        {
            
        }

        /// <summary>
        /// Sets up the panel in a fixed order, and each gate can stop it early. If the workstation
        /// check fails, no rights are checked and no mode is set. If neither right is granted,
        /// nothing loads. Goods are fetched only when both gates pass.
        /// </summary>
        public void IntiData()
        {
            // The tip flag is true when the pay module reports more than zero modified tickets.
            IsModifyTicketPriceTip = Container.GetExportedValue<IPayModule>().GetModifyTicketNum() > 0;
            // The Key strings must match the comparisons in OnQueryGoodCommand exactly. The Value
            // strings are only display text taken from resources.
            QueryTypeList = new List<KeyValueModel>  
            {
                new KeyValueModel{Key="BarCode",Value=ResourceHelper.ToResourceString("条形码")},
                new KeyValueModel{Key="FastCode",Value=ResourceHelper.ToResourceString("速记码")},
                new KeyValueModel{Key="ItemCode",Value=ResourceHelper.ToResourceString("卖品编码")},
                new KeyValueModel{Key="ItemName",Value=ResourceHelper.ToResourceString("卖品名称")} 
            };
            // Selects the first entry, BarCode, so a search works before the user picks a type.
            SelectedQueryType = QueryTypeList.FirstOrDefault();

            var workstation = Container.GetExportedValue<IDataService>().GetCurrentWorkstationModel();
            // The workstation needs an Id and UsageScenarios containing "N". A null workstation or
            // a blank field fails the check the same way as a missing "N".
            if (workstation == null
                || string.IsNullOrWhiteSpace(workstation.Id)
                || string.IsNullOrWhiteSpace(workstation.UsageScenarios)
                || !workstation.UsageScenarios.Contains("N"))
            {
                // Returning here leaves both mode flags false and the goods lists null.
                IsShowWorkStationTip = true;
                return;
            }

            // Rights are read from the data service under these two codes, one for selling and one
            // for reservations.
            IsSaleModeEnable = Container.GetExportedValue<IDataService>().CheckUserRights("POS_GOODS_SALES");
            IsOrderModeEnable = Container.GetExportedValue<IDataService>().CheckUserRights("POS_GOODS_RESERVATIONS");

            // Sale mode wins when both rights are granted. Setting either flag also calls
            // SetSaleGoodMode on the pay module.
            if (IsSaleModeEnable)
            {
                IsSaleMode = true;
            }
            else if (IsOrderModeEnable)
            {
                IsOrderMode = true;
            }

            // With neither right, the rights tip is shown and no goods are requested.
            if (!IsSaleModeEnable && !IsOrderModeEnable)
            {
                IsShowUserRightTip = true;
                return;
            }
            RefleshGoods();
        }

        /// <summary>
        /// Runs entirely on a worker task. It first derives the zero-stock code from the settings,
        /// then builds the category list, selects the first category, and loads that category's
        /// goods in the same task. An ApiException is only shown to the user; any other exception
        /// is shown and logged. IsBusy is cleared in finally whatever happens.
        /// </summary>
        public void RefleshGoods()
        {
            Task.Factory.StartNew(() =>
                {
                    try
                    {
                        IsBusy = true;                         

                        var settingInfo = Container.GetExportedValue<IDataService>().GetGoodsSettingInfo();
                        // Maps the three zero-stock settings to one code for the stock converter
                        // and the dialogs. Both of the "if" flags together count the same as
                        // ZeroStockCanSale (1), single only gives 2 and material only gives 3. If
                        // none is set, the code is 0.
                        if (settingInfo.ZeroStockCanSale)
                        {
                            IsNegativeStock = 1;
                        }
                        else if(settingInfo.ZeroStockCanSaleIfSingle&&settingInfo.ZeroStockCanSaleIfMaterial)
                        {
                            IsNegativeStock = 1;
                        }
                        else if (settingInfo.ZeroStockCanSaleIfSingle)
                        {
                            IsNegativeStock = 2;
                        }
                        else if (settingInfo.ZeroStockCanSaleIfMaterial)
                        {
                            IsNegativeStock = 3;
                        }
                        else
                        {
                            IsNegativeStock = 0;
                        }
                        
                        var tempGoodsCategaryList = Container.GetExportedValue<IDataService>().GetGoodsCategory();
                        // Category id "0" is reserved for hot-sale goods, which
                        // SelectedGoodsCategaryChanged loads from GetHotSaleGoodsList. The
                        // hot-sale row is added only when the server list lacks id "0" and the
                        // hot-sale list is not empty.
                        if (!tempGoodsCategaryList.Exists(x => x.CategoryId == "0"))
                        {
                            GoodsInfoModelList = Container.GetExportedValue<IDataService>().GetHotSaleGoodsList().OrderBy(x=>x.SortNo).ToList();
                            if (GoodsInfoModelList.IsNotNullOrEmpty())
                            {
                                // CategoryOrder 0 together with insertion at index 0 keeps this
                                // row first after the stable OrderBy. For server orders 1 and 2
                                // the result is hot sale, 1, 2. A server category with a negative
                                // order would still come before it.
                                tempGoodsCategaryList.Insert(0, new GoodsCategaryModel { CategoryId = "0", CategoryName = ResourceHelper.ToResourceString("热卖商品"), CategoryOrder = 0 });
                            }
                        }
                        GoodsCategaryList = tempGoodsCategaryList.OrderBy(x => x.CategoryOrder).ToList();

                        // Writes the field and raises the change itself, skipping the setter.
                        // Going through the setter would start a second load task; the load is
                        // done directly on the next line instead.
                        _selectedGoodsCategary = GoodsCategaryList.FirstOrDefault();
                        RaisePropertyChanged(() => SelectedGoodsCategary);

                        // With an empty category list the selection is null, the call returns at
                        // once, and GoodsInfoModelList keeps whatever it held before.
                        SelectedGoodsCategaryChanged(_selectedGoodsCategary);
                    }
                    catch (ApiException apiEx)
                    {
                        LantatoDialog.ShowApiMessage(apiEx);
                    }
                    catch (Exception ex)
                    {
                        LantatoDialog.ShowExceptionMessage(ex);
                        Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each read of these command properties builds a new RelayCommand that points to the
        /// handler below.
        /// </summary>
        public ICommand QueryGoodInfoCommand
        {
            get
            {
                return new GalaSoft.MvvmLight.CommandWpf.RelayCommand(OnQueryGoodInfoCommand);
            }
        }

        /// <summary>
        /// The binding supplies the clicked GoodsInfoModel as the command parameter, and the item
        /// is added with quantity 1.
        /// </summary>
        public ICommand SelectedGoodInfoCommand
        {
            get
            {
                return new GalaSoft.MvvmLight.CommandWpf.RelayCommand<GoodsInfoModel>(OnSelectedGoodInfoCommand);
            }
        }

        /// <summary>
        /// Can run only while QuertText has non-blank text.
        /// </summary>
        public ICommand QueryGoodCommand
        {
            get
            {
                return new GalaSoft.MvvmLight.CommandWpf.RelayCommand(OnQueryGoodCommand, OnCanQueryGoodCommand);
            }
        }

        #endregion

        #region Command Helpers

        private bool OnCanQueryGoodCommand()
        {
            return !string.IsNullOrWhiteSpace(this.QuertText);
        }

        /// <summary>
        /// Searches goods by the selected field. No hit shows a toast. Exactly one hit goes
        /// straight into selection after a stock check. Several hits open QueryGoodView so the user
        /// can choose. The blank check is repeated here because Execute can be called without
        /// CanExecute.
        /// </summary>
        private void OnQueryGoodCommand()
        {
            if (string.IsNullOrWhiteSpace(this.QuertText))
            {
                return;
            }

            // Set on the calling thread before the task starts, so the busy state shows at once.
            // The finally block clears it.
            this.IsBusy = true;
            Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // Exactly one of the four criteria receives the text and the others stay
                        // empty. For example, key "FastCode" with text "ab" calls GetGoodsList("",
                        // "", "", "ab").
                        string itemName = "";
                        string itemCode = "";
                        string barCode = "";
                        string fastCode = "";
                        if (this.SelectedQueryType.Key == "ItemName")
                        {
                            itemName = QuertText;
                        }
                        if (this.SelectedQueryType.Key == "ItemCode")
                        {
                            itemCode = QuertText;
                        }
                        if (this.SelectedQueryType.Key == "BarCode")
                        {
                            barCode = QuertText;
                        }
                        if (this.SelectedQueryType.Key == "FastCode")
                        {
                            fastCode = QuertText;
                        }
                        var retList = Container.GetExportedValue<IDataService>().GetGoodsList(itemName, itemCode, barCode, fastCode);

                        // On no match the text is left in place so the user can correct it.
                        if (retList == null || retList.Count == 0)
                        {
                            LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("找不到卖品"), LantatoDialogIcon.Information);
                            return;
                        }
                        // The search text is cleared only when at least one item was found.
                        this.QuertText = "";

                        // Invoke blocks the worker until the UI work is done, including any
                        // dialog. IsBusy therefore stays true while the result dialog is open.
                        DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                            {
                                if (retList.Count == 1)
                                {
                                    var goodsInfoModel = retList.First();
                                    // Runs the same multi-converter the item tiles use, fed with
                                    // the item and the current zero-stock code. A false result
                                    // means the item cannot be sold at its current stock.
                                    var isEnable = (bool)new ItemQuantityToBoolMultiConverter().Convert(new object[] { goodsInfoModel, this.IsNegativeStock }, null, null, null);
                                    if (!isEnable)
                                    {
                                        LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("卖品库存不足"), LantatoDialogIcon.Information);
                                        return;
                                    }
                                    OnSelectedGoodInfoCommand(goodsInfoModel);
                                    return;
                                }

                                // Several hits: the dialog is pre-filled with the search criteria,
                                // the results and the zero-stock code.
                                var window = new QueryGoodView();
                                var queryGoodViewModel = new QueryGoodViewModel();
                                queryGoodViewModel.BarCode = barCode;
                                queryGoodViewModel.ItemName = itemName;
                                queryGoodViewModel.ItemCode = itemCode;
                                queryGoodViewModel.FastCode = fastCode;
                                queryGoodViewModel.GoodsInfoModelList = retList;
                                queryGoodViewModel.IsNegativeStock = this.IsNegativeStock;
                                window.DataContext = queryGoodViewModel;
                                window.ShowStandardDialog();
                                // ConfirmGoodsInfoModel stays null when the dialog closes without
                                // a choice, and then nothing is added.
                                if (queryGoodViewModel.ConfirmGoodsInfoModel != null)
                                {
                                    OnSelectedGoodInfoCommand(queryGoodViewModel.ConfirmGoodsInfoModel);
                                }
                            }));
                    }
                    catch (ApiException apiEx)
                    {
                        LantatoDialog.ShowApiMessage(apiEx);
                    }
                    catch (Exception ex)
                    {
                        LantatoDialog.ShowExceptionMessage(ex);
                        Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    }
                    finally
                    {
                        this.IsBusy = false;
                    }
                });
        }

        private void OnSelectedGoodInfoCommand(GoodsInfoModel goodsInfoModel)
        {
            SelectedGoodInfoChanged(goodsInfoModel, 1);
        }

        /// <summary>
        /// Package items (ItemType P) are handed to a PackageInfoViewModel, which queries their
        /// contents on a worker task. Its dialog opens only when that query reports that a choice
        /// is needed. Any other item is copied into a ShoppingGoodsInfoModel with the given
        /// quantity and added through the pay module on the calling thread.
        /// </summary>
        public void SelectedGoodInfoChanged(GoodsInfoModel goodsInfoModel, int itemQuantity = 1)
        {
            if (goodsInfoModel.ItemType == GoodsType.P)
            {
                var vm = new PackageInfoViewModel();
                vm.GoodsInfoModel = goodsInfoModel;
                // The package view model gets the same zero-stock code and quantity this panel
                // uses.
                vm.IsNegativeStock = this.IsNegativeStock;
                vm.ItemQuantity = itemQuantity;

                this.IsBusy = true;
                Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            var needChoose = vm.QueryGoodPackageInfo(goodsInfoModel.ItemCode);
                            if (needChoose)
                            {
                                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                                    {
                                        var view = new PackageInfoView();
                                        view.DataContext = vm;
                                        view.ShowStandardDialog();
                                    }));
                            }
                        }
                        catch (ApiException apiEx)
                        {
                            LantatoDialog.ShowApiMessage(apiEx);
                        }
                        catch (Exception ex)
                        {
                            LantatoDialog.ShowExceptionMessage(ex);
                            Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                        }
                        finally
                        {
                            this.IsBusy = false;
                        }
                    });

                // Returns so a package is never added as a plain line here. Any other handling is
                // left to the package view model.
                return;
            }

            var goodsModel = new ShoppingGoodsInfoModel
            {
                ItemCode = goodsInfoModel.ItemCode,
                ItemName = goodsInfoModel.ItemName,
                ItemPrice = goodsInfoModel.ItemPrice,
                ItemType = goodsInfoModel.ItemType,
                MemberFlag = goodsInfoModel.MemberFlag,
                CategoryId = goodsInfoModel.CategoryId,
                ItemQuantity = itemQuantity
            };

            Container.GetExportedValue<IPayModule>().AddGood(goodsModel);
        }

        /// <summary>
        /// Opens the search dialog empty, with only the zero-stock code set, and runs on the UI
        /// thread. A confirmed item is added with quantity 1.
        /// </summary>
        private void OnQueryGoodInfoCommand()
        {
            var view = new QueryGoodView();
            var queryGoodViewModel = new QueryGoodViewModel();
            queryGoodViewModel.IsNegativeStock = this.IsNegativeStock;
            view.DataContext = queryGoodViewModel;
            view.ShowStandardDialog();
            if (queryGoodViewModel.ConfirmGoodsInfoModel != null)
            {
                OnSelectedGoodInfoCommand(queryGoodViewModel.ConfirmGoodsInfoModel);
            }
        }

        #endregion

        #region Properties

        public bool IsModifyTicketPriceTip
        {
            get
            {
                return _isModifyTicketPriceTip;
            }
            set
            {
                if (_isModifyTicketPriceTip != value)
                {
                    _isModifyTicketPriceTip = value;
                    RaisePropertyChanged(() => IsModifyTicketPriceTip);
                }
            }
        }

        public string QuertText
        {
            get
            {
                return _quertText;
            }
            set
            {
                if (_quertText != value)
                {
                    _quertText = value;
                    RaisePropertyChanged(() => QuertText);
                }
            }
        }

        public KeyValueModel SelectedQueryType
        {
            get
            {
                return _selectedQueryType;
            }
            set
            {
                if (_selectedQueryType != value)
                {
                    _selectedQueryType = value;
                    RaisePropertyChanged(() => SelectedQueryType);
                }
            }
        }

        public List<KeyValueModel> QueryTypeList
        {
            get
            {
                return _queryTypeList;
            }
            set
            {
                if (_queryTypeList != value)
                {
                    _queryTypeList = value;
                    RaisePropertyChanged(() => QueryTypeList);
                }
            }
        }

        /// <summary>
        /// Outside sale mode the getter always reports 1, the same code as ZeroStockCanSale,
        /// whatever the settings say. For example, a stored code of 2 reads as 1 in order mode. The
        /// setter compares against the stored field, so a change notification is raised only when
        /// the stored code itself changes.
        /// </summary>
        public int IsNegativeStock
        {
            get
            {
                if (!IsSaleMode)
                {
                    return 1;
                }
                return _isNegativeStock;
            }
            set
            {
                if (_isNegativeStock != value)
                {
                    _isNegativeStock = value;
                    RaisePropertyChanged(() => IsNegativeStock);
                }
            }
        }

        public bool IsShowUserRightTip
        {
            get
            {
                return _isShowUserRightTip;
            }
            set
            {
                if (_isShowUserRightTip != value)
                {
                    _isShowUserRightTip = value;
                    RaisePropertyChanged(() => IsShowUserRightTip);
                }
            }
        }

        public bool IsSaleModeEnable
        {
            get
            {
                return _isSaleModeEnable;
            }
            set
            {
                if (_isSaleModeEnable != value)
                {
                    _isSaleModeEnable = value;
                    RaisePropertyChanged(() => IsSaleModeEnable);
                }
            }
        }

        public bool IsOrderModeEnable
        {
            get
            {
                return _isOrderModeEnable;
            }
            set
            {
                if (_isOrderModeEnable != value)
                {
                    _isOrderModeEnable = value;
                    RaisePropertyChanged(() => IsOrderModeEnable);
                }
            }
        }

        /// <summary>
        /// Raises IsNegativeStock as well, because that getter depends on this flag. The pay module
        /// is told only when the flag turns on; turning it off sends nothing.
        /// </summary>
        public bool IsSaleMode
        {
            get
            {
                return _isSaleMode;
            }
            set
            {
                if (_isSaleMode != value)
                {
                    _isSaleMode = value;
                    RaisePropertyChanged(() => IsSaleMode);
                    RaisePropertyChanged(() => IsNegativeStock);
                    if (value)
                    {
                        Container.GetExportedValue<IPayModule>().SetSaleGoodMode(SaleGoodMode.Sale);
                    }
                }
            }
        }

        public bool IsShowWorkStationTip
        {
            get
            {
                return _isShowWorkStationTip;
            }
            set
            {
                if (_isShowWorkStationTip != value)
                {
                    _isShowWorkStationTip = value;
                    RaisePropertyChanged(() => IsShowWorkStationTip);
                }
            }
        }

        /// <summary>
        /// Starts a background reload for every real change of the selection. Assigning the same
        /// object does nothing.
        /// </summary>
        public GoodsCategaryModel SelectedGoodsCategary
        {
            get
            {
                return _selectedGoodsCategary;
            }
            set
            {
                if (_selectedGoodsCategary != value)
                {
                    _selectedGoodsCategary = value;
                    RaisePropertyChanged(() => SelectedGoodsCategary);
                    // Changing the category reloads its goods on a worker task, one load at a
                    // time, and IsBusy is cleared once the last pending load ends.
                    // SelectedGoodsCategaryChanged catches its own exceptions, so IsBusy is reset
                    // without a finally.
                    lock (_busyLock)
                    {
                        // Incremented before the task starts, so a load that finishes quickly
                        // cannot drop the count to 0 while another start is still pending.
                        _pendingLoads++;
                        IsBusy = true;
                    }
                    Task.Factory.StartNew(() =>
                        {
                            lock (_loadLock)
                            {
                                // Reads the property when the lock is taken, not the value from
                                // when the task was started. A load queued behind a later change
                                // therefore loads the newest category.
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
        }

        /// <summary>
        /// Setting this flag does not touch IsSaleMode. Only the true case pushes Order mode to the
        /// pay module.
        /// </summary>
        public bool IsOrderMode
        {
            get
            {
                return _isOrderMode;
            }
            set
            {
                if (_isOrderMode != value)
                {
                    _isOrderMode = value;
                    RaisePropertyChanged(() => IsOrderMode);
                    if (value)
                    {
                        Container.GetExportedValue<IPayModule>().SetSaleGoodMode(SaleGoodMode.Order);
                    }
                }
            }
        }


        public List<GoodsCategaryModel> GoodsCategaryList
        {
            get
            {
                return _goodsCategaryList;
            }
            set
            {
                if (_goodsCategaryList != value)
                {
                    _goodsCategaryList = value;
                    RaisePropertyChanged(() => GoodsCategaryList);
                }
            }
        }

        /// <summary>
        /// Raises a change on every assignment, even with the same list, so reassigning a list
        /// refreshes the binding.
        /// </summary>
        public List<GoodsInfoModel> GoodsInfoModelList
        {
            get
            {
                return _goodsInfoModelList;
            }
            set
            {

                _goodsInfoModelList = value;
                RaisePropertyChanged(() => GoodsInfoModelList);

            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Loads the goods for one category, sorted by SortNo. Id "0" reads the hot-sale list; any
        /// other id queries by category. A null category returns without touching the list. Errors
        /// are shown here (and logged unless they are ApiExceptions), so the callers' tasks need no
        /// try block of their own.
        /// </summary>
        public void SelectedGoodsCategaryChanged(GoodsCategaryModel goodsCategaryModel)
        {
            if (goodsCategaryModel == null)
            {
                return;
            }
            try
            {
                if (goodsCategaryModel.CategoryId == "0")
                {
                    GoodsInfoModelList = Container.GetExportedValue<IDataService>().GetHotSaleGoodsList().OrderBy(x=>x.SortNo).ToList();
                }
                else
                {
                    GoodsInfoModelList = Container.GetExportedValue<IDataService>().GetGoodsList(goodsCategaryModel.CategoryId).OrderBy(x=>x.SortNo).ToList();
                }
            }
            catch (ApiException apiEx)
            {
                LantatoDialog.ShowApiMessage(apiEx);
            }
            catch (Exception ex)
            {
                LantatoDialog.ShowExceptionMessage(ex);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
            }
        }

        #endregion
    }
}
