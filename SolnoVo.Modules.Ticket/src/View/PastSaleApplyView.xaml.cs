/*
 * User control code-behind; the constructor only builds the control from XAML.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class PastSaleApplyView : LantatoUserControl
    {
        public PastSaleApplyView()
        {
            InitializeComponent();
        }
    }
}
