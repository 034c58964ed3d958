/*
 * Window code-behind; its constructor does nothing but load the XAML-defined content through
 * InitializeComponent.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Pay.View
{
    public partial class ThirdCouponChangeNumberView : LantatoWindow
    {
        public ThirdCouponChangeNumberView()
        {
            InitializeComponent();
        }
    }
}
