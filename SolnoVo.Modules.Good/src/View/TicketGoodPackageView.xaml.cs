/*
 * Code-behind for a LantatoUserControl; the constructor only builds the XAML-defined content
 * through InitializeComponent.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Good.View
{
    /// <summary>
    /// TicketGoodPackageView.xaml 的交互逻辑
    /// </summary>
    public partial class TicketGoodPackageView : LantatoUserControl
    {
        public TicketGoodPackageView()
        {
            InitializeComponent();
        }
    }
}
