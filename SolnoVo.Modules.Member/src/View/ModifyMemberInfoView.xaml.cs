/*
 * Code-behind whose constructor only calls InitializeComponent for its XAML layout.
 */
namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 修改会员资料
    /// </summary>
    public partial class ModifyMemberInfoView
    {
        public ModifyMemberInfoView()
        {
            InitializeComponent();
        }
    }
}
