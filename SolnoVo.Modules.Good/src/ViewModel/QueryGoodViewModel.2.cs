/*
 * Backs a goods search dialog: four optional criteria go to the data service on a background task,
 * and the results fill GoodsInfoModelList. A single result is selected automatically, and
 * selecting an item re-evaluates the Confirm command on the UI dispatcher. On confirm, a
 * sale-package item opens the package detail dialog after this window closes; any other item is
 * kept in ConfirmGoodsInfoModel and the window closes. ConfirmGoodsInfoModel therefore stays null
 * when the dialog is closed without confirming or when a package was chosen.
 */
using SolnoVo.Contract;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SolnoVo.Modules.Good.View;

namespace SolnoVo.Modules.Good.ViewModel
{
    /// <summary>
    /// QueryGoodViewModel 的摘要说明
    /// </summary>
    public class QueryGoodViewModel : LantatoViewModelBase
    {
        #region 变量

        /// <summary>
        /// Current search results; null before the first query and after Clear.
        /// </summary>
        private List<GoodsInfoModel> _goodsInfoModelList;

        /// <summary>
        /// The row chosen in the list; Confirm is enabled only while this is non-null.
        /// </summary>
        private GoodsInfoModel _selectedGoodsInfoModel;

        private string _itemCode;

        private string _itemName;

        private string _barCode;

        private string _fastCode;
        #endregion

        #region 属性

        /// <summary>
        /// 商品查询Command
        /// </summary>
        public ICommand QueryGoodInfoCommand
        {
            get
            {
                // No CanExecute, so a search can run with all four criteria blank; they are passed
                // on exactly as entered, including null.
                return new RelayCommand(OnQueryGoodInfoCommand);
            }
        }

        /// <summary>
        /// 清除Command
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                // Clear is always enabled.
                return new RelayCommand(OnClearCommand);
            }
        }
        /// <summary>
        /// 确认Command
        /// </summary>
        public ICommand ConfirmCommand
        {
            get
            {
                return new RelayCommand(OnConfirmCommand, OnCanConfirmCommand);
            }
        }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string ItemCode
        {
            get
            {
                return _itemCode;
            }
            set
            {
                if (_itemCode != value)
                {
                    _itemCode = value;
                    RaisePropertyChanged(() => ItemCode);
                }
            }
        }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string ItemName
        {
            get
            {
                return _itemName;
            }
            set
            {
                if (_itemName != value)
                {
                    _itemName = value;
                    RaisePropertyChanged(() => ItemName);
                }
            }
        }

        /// <summary>
        /// 商品码
        /// </summary>
        public string BarCode
        {
            get
            {
                return _barCode;
            }
            set
            {
                if (_barCode != value)
                {
                    _barCode = value;
                    RaisePropertyChanged(() => BarCode);
                }
            }
        }

        /// <summary>
        /// 快速编码
        /// </summary>
        public string FastCode
        {
            get
            {
                return _fastCode;
            }
            set
            {
                if (_fastCode != value)
                {
                    _fastCode = value;
                    RaisePropertyChanged(() => FastCode);
                }
            }
        }

        /// <summary>
        /// 可查询的商品列表
        /// </summary>
        public List<GoodsInfoModel> GoodsInfoModelList
        {
            get
            {
                return _goodsInfoModelList;
            }
            set
            {
                if (_goodsInfoModelList != value)
                {
                    _goodsInfoModelList = value;
                    RaisePropertyChanged(() => GoodsInfoModelList);
                }
            }
        }

        /// <summary>
        /// 选择的商品信息
        /// </summary>
        public GoodsInfoModel SelectedGoodsInfoModel
        {
            get
            {
                return _selectedGoodsInfoModel;
            }
            set
            {
                if (_selectedGoodsInfoModel != value)
                {
                    _selectedGoodsInfoModel = value;
                    RaisePropertyChanged(() => SelectedGoodsInfoModel);
                    // The setter can run on the background query task, so the requery goes through
                    // the UI dispatcher so that Confirm's enabled state follows the selection.
                    DispatcherHelper.UIDispatcher.Invoke(new Action(CommandManager.InvalidateRequerySuggested));//刷新ICommand
                }
            }
        }

        /// <summary>
        /// 最终选择的商品
        /// </summary>
        public GoodsInfoModel ConfirmGoodsInfoModel
        {
            // Plain auto-property without change notification; it is set only in OnConfirmCommand
            // for non-package items, just before the window closes.
            get;
            set;
        }

        #endregion

        #region 透明层事件处理
        /// <summary>
        /// 确认选择
        /// </summary>
        private void OnConfirmCommand()
        {
            // Guard kept because Execute can be called without CanExecute being checked first.
            if (SelectedGoodsInfoModel == null)
            {
                return;
            }
            // Package items do not set ConfirmGoodsInfoModel; instead their contents are queried
            // by ItemCode before the detail view is built.
            if (SelectedGoodsInfoModel.ItemType == GoodsType.SalePackage)
            {
                var model = new PackageInfoViewModel();
                model.QueryGoodPackageInfo(SelectedGoodsInfoModel.ItemCode);
                var view = new PackageInfoView() { DataContext = model };
                // This window is closed first, then the package dialog is shown, so the search
                // dialog is gone while the package details are open.
                this.CloseWindow();
                view.ShowStandardDialog();
                return;
            }
            // Only a non-package item reaches this point and is kept as the final choice.
            ConfirmGoodsInfoModel = SelectedGoodsInfoModel;

            this.CloseWindow();
        }

        /// <summary>
        /// 判断能否确认
        /// </summary>
        private bool OnCanConfirmCommand()
        {
            return SelectedGoodsInfoModel != null;
        }
        private void OnQueryGoodInfoCommand()
        {
            // Cleared again in the finally block of the task.
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {

                    // Arguments go in the order name, code, barcode, fast code.
                    GoodsInfoModelList = Global.Container.
                        GetExportedValue<IDataService>().GetGoodsList(ItemName, ItemCode, BarCode, FastCode);
                    // Exactly one hit is selected automatically: one result selects it and enables
                    // Confirm, while zero or three results leave the current selection unchanged.
                    if (GoodsInfoModelList != null && GoodsInfoModelList.Count == 1)
                    {
                        SelectedGoodsInfoModel = GoodsInfoModelList.First();
                    }

                }
                catch (ApiException ex)
                {
                    // API errors are shown but not logged.
                    LantatoDialog.ShowApiMessage(ex);
                    return;

                }
                catch (Exception ex)
                {
                    // Other errors are shown and logged; without a return the finally block still
                    // clears IsBusy.
                    LantatoDialog.ShowMessage(ex.Message);
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });

        }

        private void OnClearCommand()
        {
            // The selection is cleared first; its setter triggers the requery that disables
            // Confirm.
            SelectedGoodsInfoModel = null;
            GoodsInfoModelList = null;
            ItemCode = null;
            ItemName = null;
            BarCode = null;
            FastCode = null;
        }
        #endregion
    }
}
