/*
 * Converts an object value, given an extra parameter, into another object.
 */
using System;

namespace SolnoVo.Infrastructure.MvvmLight.Command
{
    public interface IEventArgsConverter
    {
        object Convert(object value, object parameter);
    }
}
