/*
 * Maps a BindEmployeeCardStatus to a brush from application resources for one-way WPF bindings.
 * Binding, UnBinding and Freezed each look up their own resource key, while null or any other
 * status yields an empty string. Converting back throws NotSupportedException.
 */
using System;
using System.Windows;

using System.Windows.Data;

using SolnoVo.Contract.Models.More;

namespace SolnoVo.Modules.Login.More.Converter
{
    class BindingStatusToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return "";
            }
            // A non-null value of an unrelated type makes this cast throw InvalidCastException.
            var v = (BindEmployeeCardStatus) value;

            switch (v)
            {
                case BindEmployeeCardStatus.Binding:
                    return Application.Current.TryFindResource("T5");
                case BindEmployeeCardStatus.UnBinding:
                    return Application.Current.TryFindResource("T1");
                case BindEmployeeCardStatus.Freezed:
                    return Application.Current.TryFindResource("T3");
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
