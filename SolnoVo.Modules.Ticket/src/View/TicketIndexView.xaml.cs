/*
 * User control code-behind whose constructor only initialises its XAML content.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class TicketIndexView : LantatoUserControl
    {
        public TicketIndexView()
        {
            InitializeComponent();
        }
    }
}
