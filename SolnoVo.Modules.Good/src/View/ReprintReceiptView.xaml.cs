/*
 * WPF view code-behind whose constructor loads the markup-declared controls.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolnoVo.Modules.Good.View
{
    /// <summary>
    /// ReprintReceiptView.xaml 的交互逻辑
    /// </summary>
    public partial class ReprintReceiptView
    {
        public ReprintReceiptView()
        {
            // Named elements from the markup exist only after this call returns.
            InitializeComponent();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {

        }
    }
}
