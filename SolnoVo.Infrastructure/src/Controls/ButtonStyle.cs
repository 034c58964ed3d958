using System.Windows;
using System.Windows.Controls;

namespace SolnoVo.Infrastructure.Controls
{
    /// <summary>
    /// Members take values from 0 in declared order, so Main is the default for an unset
    /// ButtonStyle.
    /// </summary>
    public enum ButtonStyle
    {
        Main,//主按钮样式
        Normal,//普通按钮样式
        System,//透明系统样式
        Back,//返回按钮
        Close,//关闭按钮
        Default,//对话框确认按钮
        Cancel,//对话框取消按钮
    }

}
