/*
 * User control code-behind; construction only loads the markup of its XAML.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class PickTicketView : LantatoUserControl
    {
        public PickTicketView()
        {
            InitializeComponent();
        }
    }
}
