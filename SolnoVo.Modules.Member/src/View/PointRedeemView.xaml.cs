/*
 * Code-behind with no behaviour beyond InitializeComponent loading its XAML layout.
 */
namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 积分兑换品与兑换记录
    /// </summary>
    public partial class PointRedeemView
    {
        public PointRedeemView()
        {
            InitializeComponent();
        }
    }
}
