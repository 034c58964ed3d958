/*
 * Code-behind for a user control that focuses TakeGoodLantatoTextBox once the control has loaded,
 * and again each time the button wired to ButtonBase_OnClick is clicked.
 */
using System.Windows;
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Good.View
{
    /// <summary>
    /// RefundGoodView.xaml 的交互逻辑
    /// </summary>
    public partial class RefundGoodView : LantatoUserControl
    {
        public RefundGoodView()
        {
            InitializeComponent();
            Loaded+=new RoutedEventHandler(RefundGoodView_Loaded);
        }

        private void RefundGoodView_Loaded(object sender, RoutedEventArgs e)
        {
            TakeGoodLantatoTextBox.Focus();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            TakeGoodLantatoTextBox.Focus();
        }
    }
}
