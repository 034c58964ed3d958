/*
 * Dialog shell; CardDetailViewModel shows it with a ResetPasswordViewModel as data context.
 */
namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 重置会员卡密码
    /// </summary>
    public partial class ResetPasswordView
    {
        public ResetPasswordView()
        {
            InitializeComponent();
        }
    }
}
