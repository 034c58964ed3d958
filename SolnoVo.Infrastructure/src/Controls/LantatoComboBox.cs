using System.Windows.Controls;

namespace SolnoVo.Infrastructure.Controls
{
    /// <summary>
    /// 下拉框,使用ComboBox的默认样式
    /// </summary>
    public class LantatoComboBox : ComboBox
    {
    }
}
