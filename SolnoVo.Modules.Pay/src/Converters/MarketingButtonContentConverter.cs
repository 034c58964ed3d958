/*
 * Builds the button caption for a marketing activity from a PrevilegeInfo. When no activity is
 * selected it returns the localized "not taking part" text. Otherwise it returns the localized
 * "taking part:" prefix followed by the activity name.
 */
using System;
using System.Windows.Data;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.Pay.Converters
{
    /// <summary>
    ///     重载活动的显示
    /// </summary>
    internal class MarketingButtonContentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var model = (PromoCalculateModel.PrevilegeInfo)value;
            // A null value and an activity with a blank ActivityCode both give the "not taking
            // part" caption.
            if (model == null || string.IsNullOrWhiteSpace(model.ActivityCode))
            {
                return ResourceHelper.ToResourceString(@"不参加活动");
            }
            // A null ActivityName concatenates as empty, which leaves only the prefix.
            return ResourceHelper.ToResourceString(@"参与活动:") + (model.ActivityName);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
