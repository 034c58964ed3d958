using System.Windows;
using System.Windows.Controls;

namespace SolnoVo.Infrastructure.Controls
{
    /// <summary>
    /// CheckBox样式枚举
    /// </summary>
    public enum CheckBoxStyle
    {
        /// <summary>
        /// Check is the zero value and so the default for an unset CheckBoxStyle.
        /// </summary>
        Check,//绑定在下拉框上的选框
        Button,//按钮样式
        ComboxButton,//下拉框绑定按钮
        UnderlineWithBoarder,//按钮带下划线有边框样式
        ComboxButtonUnderlineWithBoarder,//按钮带下划线有边框样式
    }
}
