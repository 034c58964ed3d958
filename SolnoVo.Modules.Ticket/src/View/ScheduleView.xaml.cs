/*
 * User control code-behind; its constructor only builds the XAML-defined layout.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class ScheduleView : LantatoUserControl
    {
        public ScheduleView()
        {
            InitializeComponent();
        }
    }
}
