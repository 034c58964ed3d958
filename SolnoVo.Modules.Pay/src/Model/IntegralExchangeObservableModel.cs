/*
 * Represents one selectable line in the points-exchange list, with the merchandise that can be
 * redeemed for it and the chosen merchandise. Checking the line raises IsChangeChanged, and
 * changing the choice raises SelectedMerchandiseChanged with the previous and the new merchandise.
 * The line can be used only while BaseMerchandise holds at least one item.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using SolnoVo.Contract.Models.Pay;
using GalaSoft.MvvmLight;

namespace SolnoVo.Modules.Pay.Model
{
    /// <summary>
    /// 物品积分抵值Model
    /// </summary>
    public class IntegralExchangeObservableModel : ObservableObject
    {
        /// <summary>
        /// 选择改变时事件
        /// </summary>
        public event Action<IntegralExchangeObservableModel, MerchandiseInfoModel.Merchandise, MerchandiseInfoModel.Merchandise> SelectedMerchandiseChanged;


        /// <summary>
        /// Raised with this instance only when IsChecked actually changes.
        /// </summary>
        public event Action<IntegralExchangeObservableModel> IsChangeChanged;
        /// <summary>
        /// 是否勾选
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
                    if (IsChangeChanged != null)
                    {
                        IsChangeChanged(this);
                    }
                }
            }
        }

        /// <summary>
        /// 项目或物品编号
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 项目或者物品价格
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 项目或者物品名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 促销产品名称
        /// </summary>
        public string PromoName { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsEnabled
        {
            // False for both a null list and an empty list. Because the value is computed, the
            // BaseMerchandise setter raises IsEnabled too.
            get { return BaseMerchandise != null && BaseMerchandise.Count > 0; }
        }

        /// <summary>
        /// 使用积分的产品
        /// </summary>
        public List<MerchandiseInfoModel.Merchandise> BaseMerchandise
        {
            get { return _baseMerchandise; }
            set
            {
                // Assigning the same list again still raises both notifications.
                _baseMerchandise = value;
                RaisePropertyChanged(() => BaseMerchandise);
                RaisePropertyChanged(() => IsEnabled);
            }
        }

        /// <summary>
        /// 选择的物品实体
        /// </summary>
        public MerchandiseInfoModel.Merchandise SelectedMerchandise
        {
            get { return _selectedMerchandise; }
            set
            {
                // The old value is captured before it is overwritten, so handlers receive both.
                // The event fires on every assignment, including the same value or null, and no
                // PropertyChanged is raised for SelectedMerchandise.
                var formerMerchandise = _selectedMerchandise;
                _selectedMerchandise = value;
                if (SelectedMerchandiseChanged != null)
                {
                    SelectedMerchandiseChanged(this, formerMerchandise, value);
                }
            }
        }

        #region 相关私有变量

        private bool _isChecked;
        private MerchandiseInfoModel.Merchandise _selectedMerchandise;
        private List<MerchandiseInfoModel.Merchandise> _baseMerchandise;

        #endregion
    }
}
