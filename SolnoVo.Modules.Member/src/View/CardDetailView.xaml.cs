/*
 * Code-behind whose constructor does nothing beyond loading its XAML layout.
 */
namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 会员卡管理:卡信息、记录和卡操作
    /// </summary>
    public partial class CardDetailView
    {
        public CardDetailView()
        {
            InitializeComponent();
        }
    }
}
