/*
 * Lists two date picker display styles: TextBox, the zero value and default, and Button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SolnoVo.Infrastructure.Controls
{
    /// <summary>
    /// DatePicker样式枚举
    /// </summary>
    public enum DatePickerStyle
    {
        TextBox,
        Button,//按钮样式

    }
}
