/*
 * Code-behind with no logic; the constructor only loads the XAML layout.
 */
namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 会员卡激活
    /// </summary>
    public partial class CardActivityView
    {
        public CardActivityView()
        {
            InitializeComponent();
        }
    }
}
