/*
 * Extension methods that turn resource keys into display text from the running application's
 * resources, falling back to the key itself, and that name a date's weekday through such keys.
 */
using System;
using System.Windows;

namespace SolnoVo.Infrastructure.Helper
{
    public static class ResourceHelper
    {
        public static string ToResourceString(this string str)
        {
            // With no current Application, or no resource under the key, the key itself is
            // returned unchanged. A resource that is found is turned into text with ToString.
            if (Application.Current == null)
                return str;
            object objStr = Application.Current.TryFindResource(str);
            if (objStr == null)
                return str;
            return objStr.ToString();
        }

        public static string ToDateOfWeek(this DateTime date)
        {
            string _chinaDayOfWeek = "";
            // Each weekday has its own resource key. The displayed name comes from the
            // application's resources when that key is defined, and is otherwise the key text
            // itself.
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    _chinaDayOfWeek = "周一".ToResourceString();
                    break;
                case DayOfWeek.Tuesday:
                    _chinaDayOfWeek = "周二".ToResourceString();
                    break;
                case DayOfWeek.Wednesday:
                    _chinaDayOfWeek = "周三".ToResourceString();
                    break;
                case DayOfWeek.Thursday:
                    _chinaDayOfWeek = "周四".ToResourceString();
                    break;
                case DayOfWeek.Friday:
                    _chinaDayOfWeek = "周五".ToResourceString();
                    break;
                case DayOfWeek.Saturday:
                    _chinaDayOfWeek = "周六".ToResourceString();
                    break;
                case DayOfWeek.Sunday:
                    _chinaDayOfWeek = "周日".ToResourceString();
                    break;
            }
            return _chinaDayOfWeek;
        }
    }
}
