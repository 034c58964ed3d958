/*
 * Code-behind with no behaviour beyond InitializeComponent loading its XAML layout.
 */
namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 预制/重预制号段
    /// </summary>
    public partial class CardPresetDetailView
    {
        public CardPresetDetailView()
        {
            InitializeComponent();
        }
    }
}
