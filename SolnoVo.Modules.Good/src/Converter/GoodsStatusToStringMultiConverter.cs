/*
 * Turns a goods status into localized display text by passing a fixed key per status to
 * ResourceHelper.ToResourceString. The multi-value form reads a GoodsStatus from values[0] and an
 * int pickup flag from values[1], so a successful order shows its pickup state instead of the
 * order result. The single-value form has only the status to work with. Statuses without a case
 * produce an empty string, and neither form converts text back to a status.
 */
using System;
using System.Globalization;
using System.Security;
using System.Windows;
using System.Windows.Data;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.Good.Converter
{
    class GoodsStatusToStringMultiConverter: IMultiValueConverter
    {
        public Object Convert(Object[] values, Type targetType, Object parameter, CultureInfo culture)
        {
            // Both casts throw InvalidCastException when a binding supplies another type. Unboxing
            // to int needs a boxed int exactly, so a long or a string in values[1] fails.
            GoodsStatus goodsStatus = (GoodsStatus)values[0];
            int pickupStatus = (int)values[1];
            string statusStr = "";
            switch (goodsStatus)
            {
                case GoodsStatus.INIT:
                    statusStr = ResourceHelper.ToResourceString("初始");
                    break;
                // For ITEM_SUCCESS the generic text is always replaced by the pickup text, so the
                // "下单成功" lookup is overwritten before it is returned.
                case GoodsStatus.ITEM_SUCCESS:
                    statusStr = ResourceHelper.ToResourceString("下单成功");
                    // Only the value 1 selects the picked-up text; 0 or any other number, such as
                    // 2, falls through to the awaiting-pickup text.
                    if (pickupStatus == 1)
                    {
                        statusStr = ResourceHelper.ToResourceString("已取货");
                    }
                    else
                    {
                        statusStr = ResourceHelper.ToResourceString("待取货");
                    }
                    break;
                case GoodsStatus.ITEM_FAILED:
                    statusStr = ResourceHelper.ToResourceString("下单失败");
                    break;
                case GoodsStatus.REFUNDED:
                    statusStr = ResourceHelper.ToResourceString("已退货");
                    break;
            }
            return statusStr;
        }

        /// <summary>
        /// Converting back is refused with NotSupportedException.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Single-value form: no pickup flag is available here, so ITEM_SUCCESS shows the plain
        /// order-success text.
        /// </summary>
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            GoodsStatus goodsStatus = (GoodsStatus)value;
            string statusStr = "";
            switch (goodsStatus)
            {
                case GoodsStatus.INIT:
                    statusStr = ResourceHelper.ToResourceString("初始");
                    break;
                case GoodsStatus.ITEM_SUCCESS:
                    statusStr = ResourceHelper.ToResourceString("下单成功");
                    break;
                case GoodsStatus.ITEM_FAILED:
                    statusStr = ResourceHelper.ToResourceString("下单失败");
                    break;
                case GoodsStatus.REFUNDED:
                    statusStr = ResourceHelper.ToResourceString("已退货");
                    break;
            }
            return statusStr;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns null instead of throwing, unlike the multi-value ConvertBack.
            return null;
        }
    }
}
