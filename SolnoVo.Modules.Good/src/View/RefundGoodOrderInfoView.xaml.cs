/*
 * Code-behind for a LantatoWindow; the constructor only builds the XAML-defined content through
 * InitializeComponent.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Good.View
{
    /// <summary>
    /// RefundGoodOrderInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class RefundGoodOrderInfoView : LantatoWindow
    {
        public RefundGoodOrderInfoView()
        {
            InitializeComponent();
        }
    }
}
