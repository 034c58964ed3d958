/*
 * Window code-behind whose constructor only loads its XAML content via InitializeComponent.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Pay.View
{
    public partial class QrCodePayView : LantatoWindow
    {
        public QrCodePayView()
        {
            InitializeComponent();
        }
    }
}
