/*
 * User control code-behind whose constructor only initialises the XAML-defined content.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class QueryBookingSeatView : LantatoUserControl
    {
        public QueryBookingSeatView()
        {
            InitializeComponent();
        }
    }
}
