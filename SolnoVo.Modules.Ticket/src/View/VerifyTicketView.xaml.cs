/*
 * User control code-behind; construction does nothing beyond loading the XAML.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class VerifyTicketView : LantatoUserControl
    {
        public VerifyTicketView()
        {
            InitializeComponent();
        }
    }
}
