/*
 * Code-behind only; InitializeComponent builds the layout declared in XAML.
 */
namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 合卡
    /// </summary>
    public partial class CardMergeView
    {
        public CardMergeView()
        {
            InitializeComponent();
        }
    }
}
