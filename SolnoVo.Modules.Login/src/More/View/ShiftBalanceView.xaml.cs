/*
 * Code-behind whose constructor only builds its XAML content via InitializeComponent.
 */
namespace SolnoVo.Modules.Login.More.View
{
    public partial class ShiftBalanceView
    {
        public ShiftBalanceView()
        {
            InitializeComponent();
        }
    }
}
