/*
 * Code-behind whose constructor only calls InitializeComponent for its XAML layout.
 */
namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 退充值
    /// </summary>
    public partial class RefundChargeView
    {
        public RefundChargeView()
        {
            InitializeComponent();
        }
    }
}
