/*
 * Maps a resource id to a relative png path under ../Resources/Images/. It first checks that the
 * assembly really contains that image, and falls back to the default icon when the resource lookup
 * throws.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Resources;

namespace SolnoVo.Modules.Good.Converter
{
    public class StringToGoodsImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string resourceId = (string)value;

            string imageUrl = "";
            try
            {
                //判断图片是否存在
                StreamResourceInfo imageStream = Application.GetResourceStream(new Uri("/SolnoVo.Modules.Good;component/Resources/Images/" + resourceId + ".png", UriKind.Relative));
                // Example: value "A1" probes the component URI for A1.png and, if found, returns
                // ../Resources/Images/A1.png; the probed stream itself is not used.
                imageUrl = @"../Resources/Images/" + resourceId + ".png";
            }
            catch (Exception)
            {
                //不存在就显示默认图片
                imageUrl = @"../Resources/Images/" + "默认图标" + ".png";
            }
            return imageUrl;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
