using System.Windows.Controls;

namespace SolnoVo.Infrastructure.Controls
{
    /// <summary>
    /// 文本框,使用TextBox的默认样式
    /// </summary>
    public class LantatoTextBox : TextBox
    {
    }
}
