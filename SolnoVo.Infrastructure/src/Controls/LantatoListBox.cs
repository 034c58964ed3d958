/*
 * Overrides the default style key in the static constructor, so WPF applies the LantatoListBox
 * theme style instead of the plain ListBox one.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolnoVo.Infrastructure.Controls
{
    /// <summary>
    /// 列表框。默认模板(Themes/Generic.xaml)用LantatoScrollViewer滚动,
    /// 页面的翻页按钮在列表框内查找它。
    /// </summary>
    public class LantatoListBox : ListBox
    {
        static LantatoListBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LantatoListBox), new FrameworkPropertyMetadata(typeof(LantatoListBox)));
        }
    }
}
