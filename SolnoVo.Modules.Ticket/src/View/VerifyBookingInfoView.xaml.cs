/*
 * Window code-behind; its constructor only builds the window from its XAML.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class VerifyBookingInfoView : LantatoWindow
    {
        public VerifyBookingInfoView()
        {
            InitializeComponent();
        }
    }
}
