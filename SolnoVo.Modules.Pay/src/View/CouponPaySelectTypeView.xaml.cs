/*
 * Window code-behind; its constructor only loads the XAML-defined content through
 * InitializeComponent.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Pay.View
{
    public partial class CouponPaySelectTypeView : LantatoWindow
    {
        public CouponPaySelectTypeView()
        {
            InitializeComponent();
        }
    }
}
