/*
 * Decides whether a goods item can be sold for a WPF multi-binding. It passes the item's total,
 * single and material quantities and the integer setting to StockRule.CanSale; ConvertBack always
 * throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Modules.Good.Model;

namespace SolnoVo.Modules.Good.Converter
{
    /// <summary>
    /// values[0] is a GoodsInfoModel and values[1] the IsNegativeStock setting; returns whether the
    /// item may be sold.
    /// </summary>
    public class ItemQuantityToBoolMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var goodsInfoModel = values[0] as GoodsInfoModel;
            // A missing model, or a second value that is not a boxed int, shows the item as not
            // sellable instead of throwing.
            if (goodsInfoModel == null || !(values[1] is int))
            {
                return false;
            }
            return StockRule.CanSale((int)values[1], goodsInfoModel.ItemQuantity, goodsInfoModel.ItemSingleQuantity, goodsInfoModel.ItemMaterialQuantity);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
