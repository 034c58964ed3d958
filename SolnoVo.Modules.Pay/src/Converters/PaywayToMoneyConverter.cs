/*
 * Value converter that formats a PaymentWayObservableModel's amount for display, using the same
 * rules as that model's DisplayMoney property. Every branch formats Money as currency. Meter cards
 * prefix it with a count, and the integral payment way prefixes it with the bare number.
 */
using System;
using System.Windows.Data;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Modules.Pay.Model;

namespace SolnoVo.Modules.Pay.Converters
{
    /// <summary>
    ///     转换支付方式显示
    /// </summary>
    internal class PaywayToMoneyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null passes this cast and reaches the fallback at the end. Any other type throws
            // InvalidCastException.
            var model = (PaymentWayObservableModel)value;
            if (model != null)
            {
                // Object must be a string or null here; any other attached object throws on this
                // cast.
                var key = (string)model.Object;
                var result = "";
                if (key == CardTypeEnum.METER.ToString())
                {
                    // Example: Number 3 and Money 30 give "3", the localized count unit, then "("
                    // and 30 in C2 form and ")". C2 uses the thread's current culture, not the
                    // culture argument.
                    result = model.Number + ResourceHelper.ToResourceString(@"次") + @"(" + model.Money.ToString(@"C2") + @")";
                }
                else
                {
                    result = model.Money.ToString(@"C2");
                }
                // This check runs after the meter branch, so for the integral payment way its
                // result always replaces the one built above.
                if (model.PaymentWayCode == PaymentWayCode.Integral.ToString())
                {
                    result = model.Number + @"(" + model.Money.ToString(@"C2") + @")";
                }
                return result;
            }
            // Returns the int 0 rather than a string when the model is null.
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
