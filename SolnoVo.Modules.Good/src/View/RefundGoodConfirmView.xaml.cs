/*
 * Code-behind for a confirmation window whose constructor only loads its XAML-defined content
 * through InitializeComponent.
 */
using System.Windows;
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Good.View
{
    /// <summary>
    /// RefundGoodConfirmView.xaml 的交互逻辑
    /// </summary>
    public partial class RefundGoodConfirmView : LantatoWindow
    {
        public RefundGoodConfirmView()
        {
            InitializeComponent();
        }
    }
}
