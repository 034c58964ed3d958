/*
 * Lists five radio button styles; Underline is the zero value and the default for an unset value.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolnoVo.Infrastructure.Controls
{
    /// <summary>
    /// RadioButton样式枚举
    /// </summary>
    public enum RadioButtonStyle
    {
        Underline,
        Button,//按钮样式
        UnderlineWithBoarder,//按钮带下划线有边框样式
        ComboxButtonUnderlineWithBoarder,//下拉框带下划线有边框样式
        ItemButton,
    }
}
