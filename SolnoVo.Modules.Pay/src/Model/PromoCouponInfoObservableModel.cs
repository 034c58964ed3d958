/*
 * Wraps a promotion coupon with a checked flag for list binding. IsChecked raises PropertyChanged
 * only when its value changes.
 */
using System.Linq.Expressions;
using SolnoVo.Contract.Models.Pay;
using GalaSoft.MvvmLight;

namespace SolnoVo.Modules.Pay.Model
{
    /// <summary>
    /// 优惠券Model
    /// </summary>
    public class PromoCouponInfoObservableModel : ObservableObject
    {
        /// <summary>
        /// 优惠券
        /// </summary>
        public PromoCalculateModel.PromoCouponInfo PromoCouponInfo { get; set; }
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Assigning the current value again raises no PropertyChanged.
                if (_isChecked != value)
                {
                    _isChecked = value;
                    RaisePropertyChanged(() => IsChecked);
                }
            }
        }

        #region 相关私有变量

        private bool _isChecked;

        #endregion
    }
}
