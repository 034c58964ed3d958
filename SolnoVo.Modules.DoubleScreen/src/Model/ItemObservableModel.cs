/*
 * Holds one row of the customer-facing price list, either a selected seat (Type 0) or a cart goods
 * entry (Type 1), identified by seat code or item code. Only Price and Number raise change
 * notifications; the other properties are plain, so later edits to them are not pushed to bound
 * views.
 */
using System.Collections.Generic;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Ticket;
using GalaSoft.MvvmLight;

namespace SolnoVo.Modules.DoubleScreen.Model
{
    /// <summary>
    /// 提示价格ObservableModel 
    /// </summary>
    internal class ItemObservableModel : ObservableObject
    {
        /// <summary>
        /// 座位信息
        /// </summary>
        public SeatInfoModel SeatInfoModel { get; set; }
        
        /// <summary>
        /// 物品Id(座位Id/卖品编码)
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 物品名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        public decimal Price
        {
            get { return _price; }
            set
            {
                if (_price != value)
                {
                    _price = value;
                    // TotalPrice has no setter and is computed from the fields, so it is announced
                    // whenever Price changes; setting the same value raises nothing.
                    RaisePropertyChanged(() => Price);
                    RaisePropertyChanged(() => TotalPrice);
                }
            }
        }

        /// <summary>
        /// 提示物品类型(0:座位,1:卖品)
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// 数量(座位:1)
        /// </summary>
        public int Number
        {
            get { return _number; }
            set
            {
                if (_number != value)
                {
                    _number = value;
                    RaisePropertyChanged(() => Number);
                    // Number changes also move TotalPrice, e.g. Number 3 at Price 12.5 gives 37.5.
                    RaisePropertyChanged(() => TotalPrice);
                }
            }
        }

        /// <summary>
        /// 总价
        /// </summary>
        public decimal TotalPrice { get { return _number*_price; } }

        /// <summary>
        /// 组合卖品详情集合
        /// </summary>
        public List<ShoppingGoodsInfoModel.GoodPackageInfo> GoodPackageInfoList { get; set; }

        private decimal _price;
        private int _number;
        private decimal _totalPrice;
    }
}
