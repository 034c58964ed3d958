/*
 * Wraps a marketing activity with a checked flag for list binding. IsEnabled decides whether the
 * activity can be chosen, based on the activity's UserType and whether member mode is on.
 */
using System.Linq.Expressions;
using SolnoVo.Contract.Models.Pay;
using GalaSoft.MvvmLight;

namespace SolnoVo.Modules.Pay.Model
{
    /// <summary>
    /// 营销活动Model
    /// </summary>
    internal class PromoMarketingInfoObservableModel : ObservableObject
    {
        /// <summary>
        /// 营销活动
        /// </summary>
        public PromoCalculateModel.PrevilegeInfo MarketingPromotionInfo { get; set; }
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked != value)
                {
                    _isChecked = value;
                    RaisePropertyChanged(() => IsChecked);
                }
            }
        }

        /// <summary>
        /// 是否是会员模式
        /// </summary>
        public bool IsMemberMode { get; set; }

        /// <summary>
        /// 是否可用
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                // A row without an activity is never enabled.
                if (MarketingPromotionInfo == null)
                {
                    return false;
                }
                // A UserType of 1 enables the activity whether or not member mode is on.
                if (MarketingPromotionInfo.UserType == 1)
                {
                    return true;
                }
                // Any other UserType is enabled only in member mode and only when it equals
                // UserTypeEnum.Member. IsEnabled is computed and never raised, so changing
                // IsMemberMode does not refresh bindings to it.
                if (IsMemberMode && MarketingPromotionInfo.UserType == (int)UserTypeEnum.Member)
                {
                    return true;
                }
                return false;
            }
        }
        #region 相关私有变量

        private bool _isChecked;
        private bool _isEnabled;
        #endregion


    }
}
