/*
 * Drives a goods search dialog. The user fills any of the name, code, barcode and fast-code
 * fields, the query runs on a background task against the data service, and the matches are
 * exposed for binding. Picking a result enables Confirm, which either hands a package item to a
 * package-choice dialog or checks stock and publishes the item through ConfirmGoodsInfoModel
 * before closing. SelectedGoodsInfoModel links these steps: the search sets it when exactly one
 * item matches, Clear resets it, and its setter refreshes command state on the UI dispatcher so
 * Confirm follows it.
 */
using System;
using System.Linq;
using System.Windows;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Windows.Input;
using SolnoVo.Contract;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Modules.Good.View;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Modules.Good.Converter;
using SolnoVo.Contract.CustomException;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using System.Threading.Tasks;
using SolnoVo.Infrastructure.Helper;
using GalaSoft.MvvmLight.Threading;
namespace SolnoVo.Modules.Good.ViewModel
{
    public class QueryGoodViewModel : LantatoViewModelBase
    {
        private List<GoodsInfoModel> _goodsInfoModelList = null;
        private GoodsInfoModel _selectedGoodsInfoModel = null;
        private string _itemCode = null;
        private string _itemName = null;
        private string _barCode = null;
        private string _fastCode = null;

        public QueryGoodViewModel()
        {
        }

        /// <summary>
        /// Each read builds a fresh RelayCommand, so a binding keeps whichever instance it read
        /// first.
        /// </summary>
        public ICommand QueryGoodInfoCommand
        {
            get
            {
                return new RelayCommand(OnQueryGoodInfoCommand);
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                return new RelayCommand(OnClearCommand);
            }
        }

        public ICommand ConfirmCommand
        {
            get
            {
                // CanExecute is OnCanConfirmCommand, which WPF asks again whenever the selection
                // setter calls InvalidateRequerySuggested.
                return new RelayCommand(OnConfirmCommand, OnCanConfirmCommand);
            }
        }

        /// <summary>
        /// Confirms the selection by one of two paths; a null selection does nothing, which covers
        /// the command being invoked without a CanExecute check.
        /// </summary>
        private void OnConfirmCommand()
        {
            if (this.SelectedGoodsInfoModel == null)
            {
                return;
            }
            
           

            // Package items skip the stock check below and open their own dialog with a quantity
            // of one and the same negative-stock setting.
            if (this.SelectedGoodsInfoModel.ItemType == GoodsType.P)
            {
                PackageInfoViewModel viewModel = new PackageInfoViewModel
                {
                    GoodsInfoModel = this.SelectedGoodsInfoModel,
                    IsNegativeStock = this.IsNegativeStock,
                    ItemQuantity = 1
                };

                // The package is loaded before the view is shown. False means it had nothing to
                // choose and was already confirmed, so no dialog opens.
                bool needChoose = viewModel.QueryGoodPackageInfo(this.SelectedGoodsInfoModel.ItemCode);


                PackageInfoView view = new PackageInfoView
                {
                    DataContext = viewModel
                };

                // This window closes before the package dialog shows, and ConfirmGoodsInfoModel is
                // never set on this path, so the opener sees null.
                this.CloseWindow();
                if (needChoose)
                {
                    view.ShowStandardDialog();
                }
                return;
            }
            // Calls the stock converter directly with the selection and IsNegativeStock; when it
            // yields false, the warning toast shows and the window stays open with nothing
            // confirmed.
            if (!(Boolean)(new  ItemQuantityToBoolMultiConverter()).Convert(new object[] { this.SelectedGoodsInfoModel,this.IsNegativeStock  }, null, null, null))
            {
                LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("该卖品没有库存无法加入购物车"), LantatoDialogIcon.Warning);
                return;
            }

            // The opener reads this after the window closes; it is set only here, once the stock
            // check has passed.
            this.ConfirmGoodsInfoModel = this.SelectedGoodsInfoModel;
            this.CloseWindow();
        }

        private Boolean OnCanConfirmCommand()
        {
            return this.SelectedGoodsInfoModel != null;
        }

        /// <summary>
        /// IsBusy is raised on the calling thread and cleared in finally, so every exit from the
        /// task ends the busy state, including the empty-result return and both catches.
        /// </summary>
        private void OnQueryGoodInfoCommand()
        {
            this.IsBusy = true;
            Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // The service takes name, code, barcode and fast code in that order; the
                        // list is assigned from the worker thread, and a null result is stored as
                        // is before the check below.
                        this.GoodsInfoModelList = Global.Container.GetExportedValue<IDataService>().GetGoodsList(this.ItemName, this.ItemCode, this.BarCode, this.FastCode);
                        if (this.GoodsInfoModelList == null || this.GoodsInfoModelList.Count == 0)
                        {

                            LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("卖品不存在"), "", MessageBoxButton.OK);
                            return;
                        }
                        else if (this.GoodsInfoModelList != null && this.GoodsInfoModelList.Count == 1)
                        {
                            // With exactly one match it is selected automatically, which enables
                            // Confirm; with several matches the previous selection is left as it
                            // was until the user picks.
                            this.SelectedGoodsInfoModel = this.GoodsInfoModelList.First();
                        }
                    }
                    catch (ApiException ex)
                    {
                        LantatoDialog.ShowApiMessage(ex);
                    }
                    catch (Exception ex)
                    {
                        LantatoDialog.ShowExceptionMessage(ex);

                        // Only non-API exceptions are logged; API errors are only shown.
                        Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    }
                    finally
                    {
                        this.IsBusy = false;
                    }
                });


        }

        /// <summary>
        /// Resets the selection first, which disables Confirm, then empties the results and all
        /// four search fields.
        /// </summary>
        private void OnClearCommand()
        {
            this.SelectedGoodsInfoModel = null;
            this.GoodsInfoModelList = null;
            this.ItemCode = null;
            this.ItemName = null;
            this.BarCode = null;
            this.FastCode = null;
        }
        public String ItemCode
        {
            get
            {
                return this._itemCode;
            }
            set
            {
                // Notifies only on a real change; the same guard repeats in the other bound
                // setters.
                if (this._itemCode != value)
                {
                    this._itemCode = value;
                    base.RaisePropertyChanged<String>(() => this.ItemCode);
                }
            }
        }

        public String ItemName
        {
            get
            {
                return _itemName;
            }
            set
            {
                if (this._itemName != value)
                {
                    this._itemName = value;
                    base.RaisePropertyChanged<String>(() => this.ItemName);
                }
            }
        }
        public String BarCode
        {
            get
            {
                return this._barCode;
            }
            set
            {
                if (this._barCode != value)
                {
                    this._barCode = value;
                    base.RaisePropertyChanged<String>(() => this.BarCode);
                }
            }
        }

        public String FastCode
        {
            get
            {
                return this._fastCode;
            }
            set
            {
                if (this._fastCode != value)
                {
                    this._fastCode = value;
                    base.RaisePropertyChanged<String>(() => this.FastCode);
                }
            }
        }
        /// <summary>
        /// Supplied by the opener and passed unchanged to the stock converter and the package view
        /// model; it raises no change notification.
        /// </summary>
        public Int32 IsNegativeStock
        {
            get;
            set;
        }
        public GoodsInfoModel ConfirmGoodsInfoModel
        {
            get;
            set;
        }

        public GoodsInfoModel SelectedGoodsInfoModel
        {
            get
            {
                return this._selectedGoodsInfoModel;
            }
            set
            {
                if (this._selectedGoodsInfoModel != value)
                {
                    this._selectedGoodsInfoModel = value;
                    base.RaisePropertyChanged<GoodsInfoModel>(() => this.SelectedGoodsInfoModel);

                    // Invoke runs synchronously on the UI dispatcher, so command state refreshes
                    // even when the search task sets the selection from a worker thread.
                    DispatcherHelper.UIDispatcher.Invoke(new Action(CommandManager.InvalidateRequerySuggested));
                }
            }
        }

        public List<GoodsInfoModel> GoodsInfoModelList
        {
            get
            {
                return _goodsInfoModelList;
            }
            set
            {
                if (this._goodsInfoModelList != value)
                {
                    this._goodsInfoModelList = value;
                    base.RaisePropertyChanged<List<GoodsInfoModel>>(() => this.GoodsInfoModelList);
                }
            }
        }
    }
}
