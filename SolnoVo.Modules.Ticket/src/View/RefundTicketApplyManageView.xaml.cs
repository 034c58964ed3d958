/*
 * User control code-behind whose constructor only builds its content from the XAML.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class RefundTicketApplyManageView : LantatoUserControl
    {
        public RefundTicketApplyManageView()
        {
            InitializeComponent();
        }
    }
}
