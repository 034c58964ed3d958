/*
 * Code-behind only; CardDetailViewModel opens it paired with a RechargeViewModel.
 */
namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 充值
    /// </summary>
    public partial class RechargeView
    {
        public RechargeView()
        {
            InitializeComponent();
        }
    }
}
