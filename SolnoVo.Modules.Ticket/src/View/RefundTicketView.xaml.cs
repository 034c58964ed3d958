/*
 * User control code-behind; the constructor only loads its content from XAML.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class RefundTicketView : LantatoUserControl
    {
        public RefundTicketView()
        {
            InitializeComponent();
        }
    }
}
