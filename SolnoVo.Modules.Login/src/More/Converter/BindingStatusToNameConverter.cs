/*
 * Turns a BindEmployeeCardStatus into display text for one-way WPF bindings by passing a fixed
 * literal for each status through ResourceHelper.ToResourceString. Null or an unlisted status
 * gives an empty string, and converting back throws NotSupportedException.
 */
using System;

using System.Windows.Data;
using SolnoVo.Contract.Models.More;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.Login.More.Converter
{
    class BindingStatusToNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return "";
            }
            // A non-null value of an unrelated type makes this cast throw InvalidCastException.
            var v = (BindEmployeeCardStatus)value;

            switch (v)
            {
                case BindEmployeeCardStatus.Binding:
                    return ResourceHelper.ToResourceString("已绑定");
                case BindEmployeeCardStatus.UnBinding:
                    return ResourceHelper.ToResourceString("未绑定");
                case BindEmployeeCardStatus.Freezed:
                    return ResourceHelper.ToResourceString("已冻结");
                // Reached by enum values outside the three listed, including undefined numbers
                // cast to the enum.
                default:
                    return "";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
