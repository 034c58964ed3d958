/*
 * User control code-behind; its constructor does nothing but load the XAML markup.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class QueryReservedSeatView : LantatoUserControl
    {
        public QueryReservedSeatView()
        {
            InitializeComponent();
        }
    }
}
