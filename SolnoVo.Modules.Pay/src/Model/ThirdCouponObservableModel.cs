/*
 * Wraps a third-party exchange coupon with the quantity to redeem and the allowed minimum and
 * maximum for that quantity.
 */
using System.Linq.Expressions;
using SolnoVo.Contract.Models.Pay;
using GalaSoft.MvvmLight;

namespace SolnoVo.Modules.Pay.Model
{
    /// <summary>
    /// 三方兑换券实体
    /// </summary>
    public class ThirdCouponObservableModel : ObservableObject
    {
        /// <summary>
        /// 三方卡券支付实体
        /// </summary>
        public ThirdCouponModel ThirdCouponModel { get; set; }
        /// <summary>
        /// 核销数量
        /// </summary>
        public int Number
        {
            get { return _number; }
            set
            {
                // Raises PropertyChanged only on a real change. The setter does not keep Number
                // within MinCount and MaxCount.
                if (_number != value)
                {
                    _number = value;
                    RaisePropertyChanged(() => Number);
                }
            }
        }

        /// <summary>
        /// 可核销数量最大值
        /// </summary>
        public int MaxCount { get; set; }

        /// <summary>
        /// 可核销数量最小值
        /// </summary>
        public int MinCount { get; set; }

        #region 相关私有变量

        private int _number;

        #endregion
    }
}
