/*
 * Seat map control code-behind; the constructor only loads its XAML.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class SeatView : LantatoUserControl
    {
        public SeatView()
        {
            InitializeComponent();
        }
    }
}
