/*
 * Value converter for one-way bindings that turns a coupon number into its display text. Strings
 * of eight or more characters are passed through the CoverWithChar helper with arguments 4, 4 and
 * '*'. Null or shorter strings are returned unchanged.
 */
using System;
using System.Windows.Data;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.Pay.Converters
{
    /// <summary>
    /// Description for CouponCodeToConverConverter.
    /// </summary>
    public class CouponCodeToConverConverter : IValueConverter
    {
        #region IValueConverter 成员
        /// <summary>
        /// 转换券号长度显示
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null passes this cast, but any non-null value that is not a string throws
            // InvalidCastException.
            var s = (string)value;
            // Length 7 is the cutoff: a 7-character code is shown as is, and an 8-character code
            // goes to CoverWithChar.
            return s != null && s.Length > 7 ? s.CoverWithChar(4, 4, '*') : s;
        }

        /// <summary>
        /// Only source-to-target conversion is supported, so binding back from the view throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
