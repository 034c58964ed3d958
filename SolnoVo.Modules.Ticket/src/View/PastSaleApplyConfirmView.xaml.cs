/*
 * Window code-behind whose only work is loading its XAML in the constructor.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Ticket.View
{
    public partial class PastSaleApplyConfirmView : LantatoWindow
    {
        public PastSaleApplyConfirmView()
        {
            InitializeComponent();
        }
    }
}
