/*
 * Window code-behind; the constructor just builds the window from its XAML.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class FilmInfoView : LantatoWindow
    {
        public FilmInfoView()
        {
            InitializeComponent();
        }
    }
}
