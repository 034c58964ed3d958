/*
 * Represents one row in the goods price-edit list, holding the original code, name, price and
 * quantity and an optional new price. Toggling the row raises IsCheckChanged so a listener can
 * react to the selection.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;

namespace SolnoVo.Modules.Pay.Model
{
    /// <summary>
    /// 改变商品价格实体
    /// </summary>
    internal class ModifyGoodPriceObservableModel : ObservableObject
    {
        /// <summary>
        /// Raised on every IsChecked assignment, even with an unchanged value, and with null sender
        /// and null args. Handlers cannot tell which row fired from the arguments.
        /// </summary>
        public event EventHandler IsCheckChanged;
        /// <summary>
        /// 项目或物品编号
        /// </summary>
        public string PackageCode { get; set; }
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                RaisePropertyChanged(() => IsChecked);
                if (IsCheckChanged != null)
                {
                    IsCheckChanged(null, null);
                }
            }
        }

        /// <summary>
        /// 原项目或物品编号
        /// </summary>
        public string ItemCode { get; set; }

        /// <summary>
        /// 原项目或物品名称
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>
        /// 原项目或物品原价格
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 原项目或物品数量
        /// </summary>
        public int ItemQuantity { get; set; }
        /// <summary>
        /// 修改后物品价格
        /// </summary>
        public decimal? RealPrice
        {
            // Nullable, so the row can hold no edited price as distinct from zero. Only RealPrice
            // itself is announced.
            get { return _realPrice; }
            set
            {
                _realPrice = value;
                RaisePropertyChanged(() => RealPrice);
            }
        }
        #region 相关私有变量

        private decimal? _realPrice;
        private bool _isChecked;

        #endregion
    }
}
