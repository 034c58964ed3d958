/*
 * Window code-behind; its constructor only loads the layout defined in XAML.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class CouponReissueView : LantatoWindow
    {
        public CouponReissueView()
        {
            InitializeComponent();
        }
    }
}
