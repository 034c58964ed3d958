using System.Windows;
using System.Windows.Controls;

namespace SolnoVo.Infrastructure.Controls
{
    /// <summary>
    /// LantatoDialog图标枚举类型
    /// </summary>
    public enum LantatoDialogIcon
    {
        /// <summary>
        /// None is the zero value, so an unset icon reads as None.
        /// </summary>
        None,//无
        Success,//成功
        Fail,//失败
        Warning,//警告
        Information,//提示
    }

    /// <summary>
    /// LantatoDialog展现类型枚举
    /// </summary>
    public enum LantatoDialogType
    {
        /// <summary>
        /// Dialog is the zero value and the default for an unset LantatoDialogType.
        /// </summary>
        Dialog,//弹出对话框
        ToastBox,//从模块中间显示，自动消失的提示框
        MutiToastBox,//从屏幕右上角显示，自动消失的提示框
    }
}
