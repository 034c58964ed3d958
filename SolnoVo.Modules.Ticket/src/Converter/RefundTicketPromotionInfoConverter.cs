/*
 * Joins the names of a ticket's promotions with "+", or shows a localized no-promotion text when
 * the list is null or empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.Ticket.Converter
{
    public class RefundTicketPromotionInfoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var list = (List<TicketInfo.PromotionInfo>)value;
            string str ="";
            if (list!= null && list.Count > 0)
            {
                list.ForEach(x =>
                {
                    str = str  + x.PromotionName + "+";
                });
            }
            else
            {
                // This localized text also passes through the Trim below.
                str = ResourceHelper.ToResourceString("无优惠");
            }

            // Trim removes "+" from both ends, so a "+" at the start or end of a promotion name
            // would be stripped too.
            return str.Trim(new char[] { '+' });
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
