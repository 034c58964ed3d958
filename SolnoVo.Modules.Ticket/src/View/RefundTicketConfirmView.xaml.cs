/*
 * Window code-behind with no logic; the constructor only loads the XAML layout.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class RefundTicketConfirmView : LantatoWindow
    {
        public RefundTicketConfirmView()
        {
            InitializeComponent();
        }
    }
}
