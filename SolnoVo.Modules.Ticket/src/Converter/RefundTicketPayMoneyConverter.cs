using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Ticket;

namespace SolnoVo.Modules.Ticket.Converter
{
    /// <summary>
    /// Shows every payment amount, deposits included, joined with "+".
    /// </summary>
    public class RefundTicketPayMoneyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var payWay = (List<PaymentWayModel>)value;
            string str = "";
            if (payWay != null)
            {
                payWay.ForEach(p =>
                {
                    str += p.PayAmount.ToString("C2") + "+";
                });
            }
            // Trim strips the trailing "+" left by the loop. A null list gives an empty string.
            return str.Trim(new char[] { '+' });
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
