/*
 * Lists three list box styles, including one for combo box items.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolnoVo.Infrastructure.Controls
{
    public enum ListBoxStyle
    {
        Normal,
        ComboBoxItem,//作为ComboBoxItem时的样式特殊
        NonSelected,//非选取列表
    }

}
