/*
 * Represents one ticket seat in the ticket price-edit list. It builds the seat and ticket-type
 * captions from its fields, holds an optional edited price, and flags when that price is below the
 * minimum. IsShowTip is computed from RealPrice and LeastPrice and is raised by the RealPrice
 * setter.
 */
using System;
using System.Linq.Expressions;
using SolnoVo.Infrastructure.Helper;
using GalaSoft.MvvmLight;

namespace SolnoVo.Modules.Pay.Model
{
    /// <summary>
    /// 改变票价格实体
    /// </summary>
    internal class ModifyTicketPriceModel : ObservableObject
    {
        /// <summary>
        /// 区域及价格
        /// </summary>
        public string AreaTypeId { get; set; }
        /// <summary>
        /// 区域及价格
        /// </summary>
        public string AreaTypeName { get; set; }

        /// <summary>
        /// 影厅编码
        /// </summary>
        public string SectionCode { get; set; }

        /// <summary>
        /// 影厅名称
        /// </summary>
        public string SectionName { get; set; }

        /// <summary>
        /// 座位编号
        /// </summary>
        public string SeatCode { get; set; }

        /// <summary>
        /// 列名称
        /// </summary>
        public string ColName { get; set; }

        /// <summary>
        /// 排名称
        /// </summary>
        public string RowName { get; set; }

        /// <summary>
        /// 票型ID
        /// </summary>
        public string TicketTypeId { get; set; }

        /// <summary>
        /// 票型名称
        /// </summary>
        public string TicketTypeName { get; set; }

        public string DisplayTicketTypeName
        {
            // The type name is followed directly by the price in C2 form with no separator,
            // formatted with the thread's current culture.
            get { return TicketTypeName + Price.ToString(@"C2"); }
        }

        /// <summary>
        /// 座位名称
        /// </summary>
        public string DisplayName
        {
            // Composed as row, the localized row unit, column, the localized seat unit, and then
            // the area name in parentheses. Null parts concatenate as empty.
            get { return RowName + ResourceHelper.ToResourceString("排") + ColName + ResourceHelper.ToResourceString("座") + @"(" + AreaTypeName + @")"; }
        }
        /// <summary>
        /// 原票价
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 修改后票价
        /// </summary>
        public decimal? RealPrice
        {
            get { return _realPrice; }
            set
            {
                _realPrice = value;
                RaisePropertyChanged(() => RealPrice);
                // IsShowTip depends on RealPrice, so it is announced together with RealPrice.
                RaisePropertyChanged(() => IsShowTip);
            }
        }
        /// <summary>
        /// 最低限价
        /// </summary>
        public decimal LeastPrice { get; set; }

        public bool IsShowTip
        {
            get
            {
                decimal leastPrice = LeastPrice;
                Decimal? realPrice = RealPrice;
                // True only when an edited price exists and is strictly below LeastPrice. Example:
                // with LeastPrice 20, a RealPrice of 15 gives true, 20 gives false, and null gives
                // false. A null value is read as 0 in the comparison but fails the HasValue check.
                return leastPrice > realPrice.GetValueOrDefault() && realPrice.HasValue;
            }
        }
        #region 相关私有变量

        private Decimal? _realPrice;
        private bool _isShowTip;

        #endregion
    }
}
