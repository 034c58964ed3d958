/*
 * Summarises a seat list as row and column labels for up to seven seats, "..." when there are
 * more, then the total count; a null list gives an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.Ticket.Converter
{
    class SeatListToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var seats = (List<SeatInfoModel>)value;
            string seatstring = "";
            int i = 0;
            if (seats != null)
            {
                seats.ForEach(x =>
                {
                    // The counter i stands in for the index that ForEach does not supply.
                    if (i < 7)
                    {
                        seatstring = seatstring + x.RowName + ResourceHelper.ToResourceString("排") + x.ColName + ResourceHelper.ToResourceString("座") + " ";
                        i++;
                    }


                });
                // TrimEnd removes the space after the last label.
                seatstring = seatstring.TrimEnd(new char[] { ' ' });
                if (seats.Count > 7)
                {
                    seatstring = seatstring + "...";
                }
                // The count covers all seats: nine seats give seven labels, "...", then " (9" and
                // the localized suffix.
                seatstring = seatstring + " (" + seats.Count + ResourceHelper.ToResourceString("张影票)");
            }


            return seatstring;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
