using System;
using System.ComponentModel.Composition;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.Frame;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Infrastructure.Logs;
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

        /// <summary>
        /// The view and its view model are created once and reused, but data is reinitialised on
        /// every call so the screen opens fresh.
        /// </summary>
        public object GetGoodView()
        {
            if (_goodView == null)
            {
                _goodView = new GoodView();
                _goodViewModel = new GoodViewModel();
                _goodView.DataContext = _goodViewModel;
            }
            _goodViewModel.IntiData();
            // Clears any schedule selection held by the pay module each time the sale screen is
            // shown; GetExportedValueOrDefault returns null if no IPayModule is exported, which
            // would throw here.
            Container.GetExportedValueOrDefault<IPayModule>().CancelSelectSchedule();
            return _goodView;
        }

        /// <summary>
        /// Unlike the sale screen, these views get a new instance and view model on every call, so
        /// no state carries over between visits.
        /// </summary>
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

         #region IModule 成员
        public void Dispose()
        {
        }

        /// <summary>
        /// 初始化模块(暂时无用)
        /// </summary>
        /// <returns></returns>
        public string Initialize() { return ""; }

        /// <summary>
        /// Fixed ordering value this module reports to the module host.
        /// </summary>
        public decimal Priority
        {
            get { return 15; }
        }
        #endregion

    }
}
