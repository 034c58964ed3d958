/*
 * User control code-behind whose constructor only loads the control from its XAML.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class PastSaleApplyManageView : LantatoUserControl
    {
        public PastSaleApplyManageView()
        {
            InitializeComponent();
        }
    }
}
