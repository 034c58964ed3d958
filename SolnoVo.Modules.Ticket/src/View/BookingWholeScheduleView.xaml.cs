/*
 * Window code-behind whose constructor does nothing except load the markup from its XAML.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class BookingWholeScheduleView : LantatoWindow
    {
        public BookingWholeScheduleView()
        {
            InitializeComponent();
        }
    }
}
