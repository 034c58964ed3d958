/*
 * Code-behind only; InitializeComponent builds the layout declared in XAML.
 */
namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 读卡窗体
    /// </summary>
    public partial class ReadCardView
    {
        public ReadCardView()
        {
            InitializeComponent();
        }
    }
}
