using System.Windows;
using System.Windows.Controls;
using System.Media;
using System.Windows.Automation.Peers;

namespace SolnoVo.Infrastructure.Controls
{
    /// <summary>
    /// 标注按提示信息在光标处显示还是在总提示窗口栏显示
    /// </summary>
    public enum LantatoTextBoxStyle
    {
        /// <summary>
        /// Normal is the zero value and the default for an unset LantatoTextBoxStyle.
        /// </summary>
        Normal,//在光标出弹出提示
        Text,//在文本框最左侧弹出提示
    }

}
