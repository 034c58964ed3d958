/*
 * Code-behind only; the constructor loads the layout declared in XAML.
 */
namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 制卡进度
    /// </summary>
    public partial class CardPresetView
    {
        public CardPresetView()
        {
            InitializeComponent();
        }
    }
}
