/*
 * Code-behind for a user control that gives keyboard focus to TakeGoodLantatoTextBox when the
 * control is loaded, and again whenever the button wired to ButtonBase_OnClick is clicked.
 */
using System.Windows;
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Good.View
{
    /// <summary>
    /// PickGoodView.xaml 的交互逻辑
    /// </summary>
    public partial class PickGoodView : LantatoUserControl
    {
        public PickGoodView()
        {
            InitializeComponent();
            // Focusing waits for Loaded, when the box is part of the displayed tree.
            Loaded+=new RoutedEventHandler(PickGoodView_Loaded);
        }

        private void PickGoodView_Loaded(object sender, RoutedEventArgs e)
        {
            TakeGoodLantatoTextBox.Focus();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            TakeGoodLantatoTextBox.Focus();
        }

        private void TakeGoodLantatoTextBox_OnTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {

        }
    }
}
