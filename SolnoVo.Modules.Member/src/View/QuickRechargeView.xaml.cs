/*
 * Code-behind with no logic; the constructor only loads the XAML layout.
 */
namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 快速充值(支付界面)
    /// </summary>
    public partial class QuickRechargeView
    {
        public QuickRechargeView()
        {
            InitializeComponent();
        }
    }
}
