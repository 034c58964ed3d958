/*
 * Seat map dialog for a sold seat's order; constructor loads XAML.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class SeatOrderInfoView : LantatoWindow
    {
        public SeatOrderInfoView()
        {
            InitializeComponent();
        }
    }
}
