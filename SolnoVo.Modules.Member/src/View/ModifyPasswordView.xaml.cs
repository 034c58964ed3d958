/*
 * Dialog shell; CardDetailViewModel shows it with a ModifyPasswordViewModel as data context.
 */
namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 修改会员卡密码
    /// </summary>
    public partial class ModifyPasswordView
    {
        public ModifyPasswordView()
        {
            InitializeComponent();
        }
    }
}
