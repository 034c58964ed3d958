/*
 * Seat map dialog for a reserved seat; its constructor only loads XAML.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class ReservedSeatInfoView : LantatoWindow
    {
        public ReservedSeatInfoView()
        {
            InitializeComponent();
        }
    }
}
