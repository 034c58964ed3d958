/*
 * Formats a list of payment ways as name-plus-currency-amount entries joined with "+", leaving out
 * deposit payments; ConvertBack is not supported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.Ticket.Converter
{
    class RefundTicketPaymentNotConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var payWay = (List<PaymentWayModel>) value;
            string str = "";
            if (payWay != null)
            {
                // A deposit is recognised by comparing its code string with the name of the
                // Deposit enum member.
                payWay.Where(x => x.PaymentMethodCode != PaymentWayCode.Deposit.ToString()).ToList().ForEach(x =>
                    {
                        str += x.PaymentMethodName + x.PayAmount.ToString("C2") + "+";
                    });
            }

            // Trim drops the trailing "+"; a null list or one holding only deposits gives an empty
            // string.
            return str.Trim(new char[] { '+'});

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
