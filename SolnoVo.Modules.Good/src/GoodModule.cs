/*
 * Exposes the goods screens to the host as a MEF export under both IModule and IGoodModule. The
 * sale screen's view and view model are cached in fields and reused. The pick-up, reprint, refund
 * and sale-info views are built with fresh view models on every call. The cached sale view model
 * is also handed to the package selection screen and read for its negative-stock setting, so
 * whichever of GetGoodView and GetTicketGoodPackageView runs first creates it and the other reuses
 * it.
 */
using System;
using System.Collections.Generic;
using SolnoVo.Contract.Models.Good;
using System.ComponentModel.Composition;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.Frame;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Modules.Good.View;
using SolnoVo.Modules.Good.ViewModel;

namespace SolnoVo.Modules.Good
{
    [Export(typeof(IGoodModule)),
    Export(typeof(IModule))]
    public class GoodModule : IModule, IGoodModule
    {
        private GoodView _goodView;
        private GoodViewModel _goodViewModel;

        public object GetGoodView()
        {
            if (_goodView == null)
            {
                _goodView = new GoodView();
                // Keeps a view model already created by GetTicketGoodPackageView, so both screens
                // share one instance.
                _goodViewModel = _goodViewModel ?? new GoodViewModel();
                _goodView.DataContext = _goodViewModel;
            }
            // Reloads data on every call, not only when the view is first built, and then clears
            // any schedule chosen in the pay module.
            _goodViewModel.IntiData();
            Container.GetExportedValueOrDefault<IPayModule>().CancelSelectSchedule();
            return _goodView;
        }

        public object GetPickGoodView()
        {
            return new PickGoodView() { DataContext = new PickGoodViewModel() };
        }

        public object GetReprintReceiptView()
        {
            return new ReprintReceiptView() { DataContext = new ReprintReceiptViewModel() };
        }

        public Object GetRefundGoodView()
        {
            return new RefundGoodView() { DataContext = new RefundGoodViewModel() };
        }

        public object GoodSaleInfoView()
        {
            return new GoodSaleInfoView() { DataContext = new GoodSaleInfoViewModel() };
        }

        public void RefleshGoodInfo()
        {
            // Does nothing until the sale view model has been created.
            _goodViewModel?.RefleshGoods();
        }

        public void SetIsShowModifyTicketPriceTip(bool isShow)
        {
            if (_goodViewModel != null)
            {
                _goodViewModel.IsModifyTicketPriceTip = isShow;
            }
        }

        /// <summary>
        /// A pick in the combo list goes through the sale screen's view model, which is created
        /// here when the sale screen has not been opened yet.
        /// </summary>
        public object GetTicketGoodPackageView(List<TicketGoodPackageModel> ticketGoodPackageModels)
        {
            _goodViewModel = _goodViewModel ?? new GoodViewModel();
            var vm = new TicketGoodPackageViewModel
            {
                GoodViewModel = _goodViewModel,
                IsNegativeStock = _goodViewModel.IsNegativeStock,
                TicketGoodPackageModels = ticketGoodPackageModels
            };
            return new TicketGoodPackageView { DataContext = vm };
        }

        /// <summary>
        /// Returns the confirmed package line for a point redemption; null when it was not
        /// confirmed or, outside a redemption, when it went to the cart.
        /// </summary>
        public ShoppingGoodsInfoModel ShowGoodPackageInfoView(string itemCode, bool isPointRedeem)
        {
            var vm = new PackageInfoViewModel
            {
                IsPointRedeem = isPointRedeem,
                ItemQuantity = 1,
                IsNegativeStock = _goodViewModel != null ? _goodViewModel.IsNegativeStock : 0
            };
            // The dialog opens only when the package query succeeds; otherwise the view model's
            // current ShoppingGoodsInfoModel is returned without showing anything.
            if (vm.QueryGoodPackageInfo(itemCode))
            {
                new PackageInfoView { DataContext = vm }.ShowStandardDialog();
            }
            return vm.ShoppingGoodsInfoModel;
        }

         #region IModule 成员
        public void Dispose()
        {
        }

        /// <summary>
        /// 初始化模块(暂时无用)
        /// </summary>
        /// <returns></returns>
        public string Initialize() { return ""; }

        public decimal Priority
        {
            get { return 15; }
        }
        #endregion

    }
}
