/*
 * Seat map dialog for a booked seat; its constructor only loads XAML.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class BookingSeatInfoView : LantatoWindow
    {
        public BookingSeatInfoView()
        {
            InitializeComponent();
        }
    }
}
