/*
 * Code-behind with no logic beyond loading its XAML layout.
 */
namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 会员首页
    /// </summary>
    public partial class MemberView
    {
        public MemberView()
        {
            InitializeComponent();
        }
    }
}
